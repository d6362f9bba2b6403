using Teamcenter.Soa.Client;
using Teamcenter.Services.Loose.Core._2006_03.FileManagement;
using Teamcenter.Soa.Client.Model;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// This interface uses the Teamcenter FMS SOA API to Put and Get files from the
   /// Teamcenter client/server.
   /// </summary>
   internal interface IFileManagementUtility
   {
      /// <summary>
      /// This method uploads files to the server.
      /// Uses the Teamcenter FMS SOA API to put files to the Teamcenter
      /// client/server using dataset write tickets.
      /// </summary>
      /// <param name="inputs">Dataset write ticket input data.</param>
      /// <returns>ServiceData</returns>
      ServiceData PutFilesToServer (GetDatasetWriteTicketsInputData[] inputs);
      /// <summary>
      /// This method returns the files from the servers.
      /// </summary>
      /// <param name="files">files</param>
      /// <returns> getFileResponse</returns>
      GetFileResponse GetFilesFromServer(ModelObject[] files);
   }
}
