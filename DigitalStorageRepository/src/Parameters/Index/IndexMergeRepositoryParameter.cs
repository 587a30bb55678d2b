/*
 * Parameter holder with eight values: an index name, SPName, a percentage, a description and four
 * Guid strings for the process, migration, source and destination.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    /// <summary>
    /// There is no constructor, so every string property reads null and Percentage reads 0 until
    /// assigned, unlike most parameter classes here, which default their strings to String.Empty.
    /// </summary>
    public class IndexMergeRepositoryParameter
    {
        #region Fields

        private String _indexName;
        public String IndexName
        {
            get { return _indexName; }
            set { _indexName = value; }
        }

        private String _guidProcess;
        public String GuidProcess
        {
            get { return _guidProcess; }
            set { _guidProcess = value; }
        }

        private String _spName;
        public String SPName
        {
            get { return _spName; }
            set { _spName = value; }
        }

        /// <summary>
        /// Stored as any int; nothing limits it to 0–100, so a value such as 150 or -5 is kept as
        /// given.
        /// </summary>
        private int _percentage;
        public int Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }

        private String _description;
        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private String _guidMigration;
        public String GuidMigration
        {
            get { return _guidMigration; }
            set { _guidMigration = value; }
        }

        private String _guidSource;
        public String GuidSource
        {
            get { return _guidSource; }
            set { _guidSource = value; }
        }

        private String _guidDestination;
        public String GuidDestination
        {
            get { return _guidDestination; }
            set { _guidDestination = value; }
        }
        #endregion
    }
}
