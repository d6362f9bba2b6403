using System.Collections.Generic;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
using CorEnumerations = Teamcenter.Services.Strong.Core.Enumerations;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Interface for Teamcenter Project Level Security Service operations.
   /// </summary>
   internal interface ITeamcenterProjectManager
   {
      /// <summary>
      /// Assigns the or remove objects.
      /// </summary>
      /// <param name="asignedOrRemovedObjects">The asigned or removed objects.</param>
      /// <returns></returns>
      ServiceData AssignOrRemoveObjects(Teamcenter.Services.Strong.Core._2007_09.ProjectLevelSecurity.AssignedOrRemovedObjects[] asignedOrRemovedObjects);

      /// <summary>
      /// Gets the user projects.
      /// </summary>
      /// <param name="userProjectsInfoInput">The user projects info input.</param>
      /// <returns></returns>
      Teamcenter.Services.Strong.Core._2009_10.ProjectLevelSecurity.UserProjectsInfoResponse GetUserProjects(Teamcenter.Services.Strong.Core._2009_10.ProjectLevelSecurity.UserProjectsInfoInput[] userProjectsInfoInput);

      /// <summary>
      /// Gets or sets the cache projects.
      /// </summary>
      /// <value>
      /// The cache projects.
      /// </value>
      Dictionary<string, Teamcenter.Soa.Client.Model.Strong.TC_Project> CacheProjects
      {
         // Nothing in this contract rules out a null dictionary, so callers should check what the
         // getter returns before looking up a project by its key.
         get;
         // Assigning a new dictionary replaces the whole cache; code still holding the earlier
         // instance keeps reading that one.
         set;
      }
   }
}
