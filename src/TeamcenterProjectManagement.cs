/*
 * Wraps the ProjectLevelSecurityService bound to one Connection and keeps a project cache keyed by
 * string. The two service methods forward their input unchanged and return the service result.
 * Members are implemented explicitly, so callers reach them only through an
 * ITeamcenterProjectManager reference.
 */
using System.Collections.Generic;
using Teamcenterservices = Teamcenter.Services.Strong;
using Teamcenterserviceslib = Teamcenter.Services;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
using CorEnumerations = Teamcenter.Services.Strong.Core.Enumerations;
using Teamcenter.Services.Strong.Core;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Implementation for Project Level Security Service.
   /// </summary>
   internal class TeamcenterProjectManagement : ITeamcenterProjectManager
   {
      #region ITeamcenterProjectManager Members

      /// <summary>
      /// Set once in the constructor; because it is settable, assigning another service redirects
      /// both forwarding methods.
      /// </summary>
      internal ProjectLevelSecurityService ProjectLevelSecurityService { get; set; }
      /// <summary>
      /// Starts empty, and nothing in this class adds entries; the CacheProjects setter replaces
      /// the whole dictionary rather than merging into it.
      /// </summary>
      private Dictionary<string, Teamcenter.Soa.Client.Model.Strong.TC_Project> m_CacheDictionary = new Dictionary<string, Teamcenter.Soa.Client.Model.Strong.TC_Project>();

      /// <summary>
      /// Constructor of class
      /// </summary>
      /// <param name="connection"></param>
      internal TeamcenterProjectManagement(Connection connection)
      {
         // Binds the service to the connection passed in, so using another connection needs a new
         // instance or a new service assigned to the property.
         ProjectLevelSecurityService = ProjectLevelSecurityService.getService(connection);
      }

      /// <summary>
      /// Assign or remove objects to/from project Services.
      /// </summary>
      /// <param name="asignedOrRemovedObjects"></param>
      /// <returns></returns>
      ServiceData ITeamcenterProjectManager.AssignOrRemoveObjects(Teamcenterservices.Core._2007_09.ProjectLevelSecurity.AssignedOrRemovedObjects[] asignedOrRemovedObjects)
      {
         return ProjectLevelSecurityService.AssignOrRemoveObjects(asignedOrRemovedObjects);
      }

      /// <summary>
      /// Get Projects of user.
      /// </summary>
      /// <param name="userProjectsInfoInput"></param>
      /// <returns></returns>
      Teamcenterservices.Core._2009_10.ProjectLevelSecurity.UserProjectsInfoResponse ITeamcenterProjectManager.GetUserProjects(Teamcenterservices.Core._2009_10.ProjectLevelSecurity.UserProjectsInfoInput[] userProjectsInfoInput)
      {
         return ProjectLevelSecurityService.GetUserProjects(userProjectsInfoInput);
      }
      #endregion

      /// <summary>
      /// Get and set project cache collection.
      /// </summary>
      Dictionary<string, Teamcenter.Soa.Client.Model.Strong.TC_Project> ITeamcenterProjectManager.CacheProjects
      {
         get
         {
            return m_CacheDictionary;
         }
         set
         {
            // The setter accepts any value, including null, and a later get then returns null.
            m_CacheDictionary = value;
         }
      }
   }
}
