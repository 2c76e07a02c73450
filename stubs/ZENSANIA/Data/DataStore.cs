// Stands in for the platform's data access configuration: where the XML row store lives.
using System;
using System.IO;

namespace ZENSANIA.Data
{
    /// <summary>The store keeps one XML file per entity type in this folder.</summary>
    public static class DataStore
    {
        /// <summary>The ZENSANIA_DATA environment variable, read on every call; default "data" beside the exe.</summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("ZENSANIA_DATA");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
                return folder;
            }
        }
    }
}
