using Teamcenter.Services.Strong.Query._2006_03.SavedQuery;
using Teamcenter.Soa.Client.Model.Strong;
using Teamcenter.Services.Strong.Query._2007_09.SavedQuery;

namespace Siemens.Automation.TcGateway.TcAdapter
{
   /// <summary>
   /// Interface to perform Teamcenter Query menagement.
   /// </summary>
   internal interface ITcQueryManagement
   {
      /// <summary>
      /// Get Saved Queries.
      /// </summary>
      /// <returns></returns>
      GetSavedQueriesResponse GetSavedQueries();

      /// <summary>
      /// Queries the object.
      /// </summary>
      /// <param name="imanQuery"></param>
      /// <param name="entries"></param>
      /// <param name="values"></param>
      /// <param name="limit"></param>
      /// <returns></returns>
      SavedQueriesResponse ExecuteSavedQuery(ImanQuery imanQuery, string[] entries, string[] values, int limit);

      /// <summary>
      /// Gets savedquery object.
      /// </summary>
      /// <param name="queryName">Name of the query.</param>
      /// <param name="response">Response.</param>
      /// <returns></returns>
      ImanQuery GetSavedQueryObject(string queryName, GetSavedQueriesResponse response);
   }
}
