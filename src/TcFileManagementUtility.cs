/*
 * Adapts the SDK file-management utility to the gateway's file interface. The constructor builds
 * the utility once from the session's connection. The two interface methods then upload dataset
 * files using write-ticket inputs and download the files of given objects through it.
 */
using Siemens.Automation.TcGateway.Basic;
using Siemens.Automation.TcGateway.Basic.TcAdapter.TcAdapter;
using Siemens.Automation.TcGateway.TcAdapter;
using Teamcenter.Services.Loose.Core._2006_03.FileManagement;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
namespace Siemens.Automation.TcGateway.TcAdapter
{
    class TcFileManagementUtility : IFileManagementUtility
    {
        internal ITcAdapterUserSession UserSession { get; set; }
        internal FileManagementUtility FileManagementUtility { get; set; }
        public TcFileManagementUtility(ITcAdapterUserSession userSession)
        {
            UserSession = userSession;
            // The session must already hold its connection here, because the utility stays bound
            // to it.
            FileManagementUtility = new FileManagementUtility(UserSession.TcConnection);
        }

        #region Interface Implementation

        ServiceData IFileManagementUtility.PutFilesToServer(GetDatasetWriteTicketsInputData[] inputs)
        {
            return FileManagementUtility.PutFiles(inputs);
        }

        GetFileResponse IFileManagementUtility.GetFilesFromServer(ModelObject[] files)
        {
            return FileManagementUtility.GetFiles(files);
        }

        #endregion Interface Implementation
    }
}
