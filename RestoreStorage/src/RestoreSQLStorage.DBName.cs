/*
 * Maps a backup item's storage type, data type and backup type onto one of four database names on
 * the company record. Any combination outside document/other, metadata/content and database yields
 * an empty string.
 */
using Newtonsoft.Json;
using System;
using System.IO.Compression;
using RestoreStorage.Entities;

namespace RestoreStorage
{
    public partial class RestoreSQLStorage
    {
        /// <summary>
        /// itemBackup is dynamic, so each property is cast to string at run time, and a null value
        /// makes its Equals call throw.
        /// </summary>
        private string getDBName(DBCompany company, dynamic itemBackup)
        {
            // Stays empty when no branch matches, so callers get an empty string rather than null.
            string name = string.Empty;

            if (((string)itemBackup.storageType).Equals("document"))
            {
                if (((string)itemBackup.dataType).Equals("metadata"))
                {
                    if (((string)itemBackup.backupType).Equals("database"))
                    {
                        name = company.DBDocumentMetadata;
                    }
                }
                else if (((string)itemBackup.storageType).Equals("document"))
                {
                    // Reached when dataType is not "metadata"; the comparisons are ordinal and
                    // case-sensitive, so "Content" falls through.
                    if (((string)itemBackup.dataType).Equals("content"))
                    {
                        if (((string)itemBackup.backupType).Equals("database"))
                        {
                            name = company.DBDocumentContent;
                        }
                    }
                }
            }
            else if (((string)itemBackup.storageType).Equals("other"))
            {
                if (((string)itemBackup.dataType).Equals("metadata"))
                {
                    if (((string)itemBackup.backupType).Equals("database"))
                    {
                        name = company.DBOtherMetadata;
                    }
                }
                else if (((string)itemBackup.storageType).Equals("other"))
                {
                    if (((string)itemBackup.dataType).Equals("content"))
                    {
                        // For example, storageType "other", dataType "content" and backupType
                        // "database" end here with DBOtherContent, while backupType "log" leaves
                        // the name empty.
                        if (((string)itemBackup.backupType).Equals("database"))
                        {
                            name = company.DBOtherContent;
                        }
                    }
                }
            }

            return name;
        }
    }
}
