// Stands in for the platform ORM's entity base: rows of T kept as an XmlSerializer List<T> in
// DataStore.Folder/<TypeName>.xml, found by the [Key] properties.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace ZENSANIA.Data.ORM
{
    public abstract class DataEntity<T> where T : DataEntity<T>, new()
    {
        private bool exists;

        /// <summary>True for a row read from the store (Read, a query) or saved; false after Delete or a Read that found nothing.</summary>
        [XmlIgnore]
        public bool Exists
        {
            get { return exists; }
        }

        /// <summary>Loads the stored row with this object's key into this object.</summary>
        public void Read()
        {
            T row = LoadAll().Find(SameKey);
            exists = row != null;
            if (row != null)
                Copy(row, this);
        }

        /// <summary>Same as Read (its only caller reads T itself).</summary>
        public void Read<TEntity>()
        {
            Read();
        }

        public void Refresh()
        {
            Read();
        }

        /// <summary>Inserts the row or replaces the stored row with the same key.</summary>
        public void Save()
        {
            List<T> rows = LoadAll();
            int index = rows.FindIndex(SameKey);
            T row = new T();
            Copy(this, row);
            if (index >= 0)
                rows[index] = row;
            else
                rows.Add(row);
            SaveAll(rows);
            exists = true;
        }

        /// <summary>Removes the stored row with this object's key.</summary>
        public void Delete()
        {
            List<T> rows = LoadAll();
            if (rows.RemoveAll(SameKey) > 0)
                SaveAll(rows);
            exists = false;
        }

        private bool SameKey(T row)
        {
            return KeyProperties().All(p => Equals(p.GetValue(row, null), p.GetValue(this, null)));
        }

        private static PropertyInfo[] keys;

        private static PropertyInfo[] KeyProperties()
        {
            if (keys == null)
                keys = typeof(T).GetProperties().Where(p => p.IsDefined(typeof(KeyAttribute), true)).ToArray();
            if (keys.Length == 0)
                throw new InvalidOperationException(typeof(T).Name + " has no [Key] property.");
            return keys;
        }

        private static void Copy(object from, object to)
        {
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                    && !p.IsDefined(typeof(XmlIgnoreAttribute), true))
                    p.SetValue(to, p.GetValue(from, null), null);
            }
        }

        internal static string FilePath
        {
            get { return Path.Combine(DataStore.Folder, typeof(T).Name + ".xml"); }
        }

        private static XmlSerializer serializer;

        private static XmlSerializer Serializer
        {
            get { return serializer ?? (serializer = new XmlSerializer(typeof(List<T>))); }
        }

        /// <summary>All stored rows of T (each Exists); a missing file holds none.</summary>
        internal static List<T> LoadAll()
        {
            string path = FilePath;
            if (!File.Exists(path))
                return new List<T>();
            List<T> rows;
            using (FileStream stream = File.OpenRead(path))
                rows = (List<T>)Serializer.Deserialize(stream) ?? new List<T>();
            foreach (T row in rows)
                row.exists = true;
            return rows;
        }

        private static void SaveAll(List<T> rows)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                Serializer.Serialize(stream, rows);
        }
    }
}
