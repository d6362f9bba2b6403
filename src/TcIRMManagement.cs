/*
 * Gets the IRM administration service from a connection at construction. It then forwards
 * privilege checks to that service for one group member, a set of objects and named privileges.
 */
using Siemens.Automation.TcGateway.Basic.TcAdapter.TcAdapter;
using Siemens.Automation.TcGateway.TcAdapter;
using Teamcenter.Services.Strong.Administration;
using Teamcenter.Services.Strong.Administration._2006_03.IRM;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
namespace Siemens.Automation.TcGateway.TcAdapter
{
    class TcIRMManagement : ITcIRMManagement
    {
        internal IRMService IRMService { get; set; }

        internal TcIRMManagement(Connection connection)
        {
            IRMService = Teamcenter.Services.Strong.Administration.IRMService.getService(connection);
        }

        #region Interface Implemantation
        CheckAccessorsPrivilegesResponse ITcIRMManagement.CheckAccessorsPrivileges(ModelObject groupMember, ModelObject[] objects, string[] privilegeNames)
        {
            // The arguments go through unchanged, and the response is returned as the service
            // produced it.
            return IRMService.CheckAccessorsPrivileges(groupMember, objects, privilegeNames);
        }

        #endregion Interface Implementation
    }
}
