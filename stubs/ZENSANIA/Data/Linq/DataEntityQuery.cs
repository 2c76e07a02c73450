// Stands in for the platform's LINQ provider over entities: LINQ to Objects over all stored rows
// of T, read when the query is created.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZENSANIA.Data.ORM;

namespace ZENSANIA.Data.Linq
{
    public class DataEntityQuery<T> : IOrderedQueryable<T> where T : DataEntity<T>, new()
    {
        private readonly IQueryable<T> rows;

        public DataEntityQuery()
        {
            rows = DataEntity<T>.LoadAll().AsQueryable();
        }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public Expression Expression
        {
            get { return rows.Expression; }
        }

        public IQueryProvider Provider
        {
            get { return rows.Provider; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
