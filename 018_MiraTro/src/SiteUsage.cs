/*
 * Carries one row of the site usage table: DataBaseAccess fills it column by column, ReportHelper
 * places it in a CSV section by TableName and SiteCollectionURL, and whole lists are bound to the
 * RDLC report or serialized to XML. Strings left unset stay null and the two numbers stay 0.
 */
using System;

namespace MiraTro
{
    [Serializable]
    public class SiteUsage
    {
        private string _id;
        private string _tableName;
        private string _siteCollectionURL;
        private string _siteUrl;
        private string _pageURL;
        private string _userName;
        /// <summary>
        /// Kept as text and printed unchanged in the CSV time range rows.
        /// </summary>
        private string _timeRange;
        /// <summary>
        /// long matches the (long) unboxing casts in querySiteUsageData.
        /// </summary>
        private long _order;
        private long _hits;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public string SiteCollectionURL
        {
            get { return _siteCollectionURL; }
            set { _siteCollectionURL = value; }
        }

        public string SiteUrl
        {
            get { return _siteUrl; }
            set { _siteUrl = value; }
        }

        public string PageURL
        {
            get { return _pageURL; }
            set { _pageURL = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string TimeRange
        {
            get { return _timeRange; }
            set { _timeRange = value; }
        }

        public long Order
        {
            get { return _order; }
            set { _order = value; }
        }

        public long Hits 
        {
            get { return _hits; }
            set { _hits = value; }
        }

    }
}
