/*
 * Wraps the saved-query service with two caches that last as long as the object: the first
 * saved-queries response, and query objects looked up by name. GetSavedQueryObject resolves a name
 * against a response such as the one GetSavedQueries returns, and ExecuteSavedQuery runs the
 * result.
 */
using System.Collections.Generic;
using Siemens.Automation.TcGateway.Basic.TcAdapter.TcAdapter;
using Siemens.Automation.TcGateway.TcAdapter;
using Teamcenter.Services.Strong.Query;
using Teamcenter.Services.Strong.Query._2006_03.SavedQuery;
using Teamcenter.Services.Strong.Query._2007_09.SavedQuery;
using Teamcenter.Services.Strong.Query._2008_06.SavedQuery;
using Teamcenter.Soa.Client;
using Teamcenter.Soa.Client.Model;
using Teamcenter.Soa.Client.Model.Strong;

namespace Siemens.Automation.TcGateway.TcAdapter
{
    class TcQueryManagement : ITcQueryManagement
    {
        public SavedQueryService SavedQueryService { get; set; }
        /// <summary>
        /// This is filled on the first GetSavedQueries call and never refreshed, so this object
        /// does not see later server changes.
        /// </summary>
        private GetSavedQueriesResponse m_GetSavedQueriesResponse;
        private readonly Dictionary<string, ImanQuery> m_QueryDictionary = new Dictionary<string, ImanQuery>();
        internal TcQueryManagement(Connection connection)
        {
            SavedQueryService = Teamcenter.Services.Strong.Query.SavedQueryService.getService(connection);
        }

        #region Interface Implementation

        GetSavedQueriesResponse ITcQueryManagement.GetSavedQueries()
        {
            if (m_GetSavedQueriesResponse == null)
            {
                // Only a null cache triggers a server call.
                m_GetSavedQueriesResponse = this.SavedQueryService.GetSavedQueries();
            }
            return m_GetSavedQueriesResponse;
        }

        /// <summary>
        /// A cached name is returned without reading response. Otherwise, response must be non-null
        /// and is scanned in order, and the first exact, case-sensitive name match is cached. For
        /// example, with queries "A" and "B", asking for "B" caches the query at index 1, while
        /// asking for "b" returns null.
        /// </summary>
        ImanQuery ITcQueryManagement.GetSavedQueryObject(string queryName, GetSavedQueriesResponse response)
        {
            //If queries have cached, just return the cached query.
            if (m_QueryDictionary.ContainsKey(queryName))
            {
                return m_QueryDictionary[queryName];
            }

            //If queries don't cached, find the query in the response, and cache queries
            for (int index = 0; index < response.Queries.Length; index++)
            {
                if (response.Queries[index].Name == queryName)
                {
                    m_QueryDictionary.Add(queryName, response.Queries[index].Query);
                    return response.Queries[index].Query;
                }
            }

            // A miss is not cached, so the same name is searched again on the next call.
            return null;
        }

        SavedQueriesResponse ITcQueryManagement.ExecuteSavedQuery(ImanQuery imanQuery, string[] entries, string[] values, int limit)
        {
            var query = new Teamcenter.Services.Strong.Query._2008_06.SavedQuery.QueryInput();
            query.Query = imanQuery;
            query.Entries = entries;
            query.Values = values;
            // Entries and values pair up by position, limit sets MaxNumToReturn, and only this one
            // query input is sent.
            query.MaxNumToReturn = limit;
            return this.SavedQueryService.ExecuteSavedQueries(new[] { query });
        }

        #endregion Interface Implementation

    }
}
