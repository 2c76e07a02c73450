// Stands in for the platform's logger: errors go to standard error and to error.log in the data folder.
using System;
using System.IO;
using ZENSANIA.Data;

namespace ZENSANIA.Loggers
{
    public static class Logger
    {
        public static void Error(Exception exception)
        {
            string text = string.Format("{0:yyyy-MM-dd HH:mm:ss} ERROR {1}", DateTime.Now, exception);
            Console.Error.WriteLine(text);
            try
            {
                Directory.CreateDirectory(DataStore.Folder);
                File.AppendAllText(Path.Combine(DataStore.Folder, "error.log"), text + Environment.NewLine);
            }
            catch (IOException)
            {
                // The log file is a copy of what standard error already shows.
            }
        }
    }
}
