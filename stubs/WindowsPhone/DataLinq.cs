// Stand-in for the phone: LINQ to SQL (System.Data.Linq) on the phone's isolated storage.
// "isostore:/NAME" is the file NAME in the folder that ISOSTORE names (default: ./isostore); the file holds
// each table's rows as JSON, and queries run as LINQ to Objects over the rows that the context has read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;

namespace System.Data.Linq
{
    internal interface ITable
    {
        void Submit(Dictionary<string, JsonElement> stored);
    }

    public class DataContext
    {
        private readonly string path;
        private readonly List<ITable> tables = new List<ITable>();
        private Dictionary<string, JsonElement> stored;

        // Fills the derived context's Table<T> fields.
        public DataContext(string fileOrConnection)
        {
            string folder = Environment.GetEnvironmentVariable("ISOSTORE") ?? "isostore";
            path = Path.Combine(folder, fileOrConnection.Replace("isostore:/", ""));
            foreach (FieldInfo field in GetType().GetFields())
            {
                if (!field.FieldType.IsGenericType || field.FieldType.GetGenericTypeDefinition() != typeof(Table<>))
                    continue;
                object table = Activator.CreateInstance(field.FieldType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this }, null);
                tables.Add((ITable)table);
                field.SetValue(this, table);
            }
        }

        public bool DatabaseExists()
        {
            return File.Exists(path);
        }

        public void CreateDatabase()
        {
            Write("{}");
        }

        private void Write(string json)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, json);
        }

        // The file is read once, when the context first needs a row.
        private Dictionary<string, JsonElement> Stored()
        {
            return stored ??= File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                : new Dictionary<string, JsonElement>();
        }

        internal List<TEntity> Read<TEntity>()
        {
            return Stored().TryGetValue(typeof(TEntity).Name, out JsonElement rows)
                ? rows.Deserialize<List<TEntity>>()
                : new List<TEntity>();
        }

        // Applies the pending inserts and deletes, and stores every row of every table.
        public void SubmitChanges()
        {
            Dictionary<string, JsonElement> all = Stored();
            foreach (ITable table in tables)
                table.Submit(all);
            Write(JsonSerializer.Serialize(all));
        }
    }

    // Within one context a query returns the same entity objects, so changes to them are stored by SubmitChanges.
    public sealed class Table<TEntity> : IQueryable<TEntity>, ITable where TEntity : class
    {
        private readonly DataContext context;
        private readonly List<TEntity> inserts = new List<TEntity>();
        private readonly List<TEntity> deletes = new List<TEntity>();
        private List<TEntity> rows;
        private IQueryable<TEntity> query;

        internal Table(DataContext context)
        {
            this.context = context;
        }

        private List<TEntity> Rows
        {
            get { return rows ??= context.Read<TEntity>(); }
        }

        private IQueryable<TEntity> Query
        {
            get { return query ??= Rows.AsQueryable(); }
        }

        public Type ElementType
        {
            get { return typeof(TEntity); }
        }

        public Expression Expression
        {
            get { return Query.Expression; }
        }

        public IQueryProvider Provider
        {
            get { return Query.Provider; }
        }

        public void InsertOnSubmit(TEntity entity)
        {
            inserts.Add(entity);
        }

        public void InsertAllOnSubmit<TSubEntity>(IEnumerable<TSubEntity> entities) where TSubEntity : TEntity
        {
            inserts.AddRange(entities.Cast<TEntity>());
        }

        public void DeleteOnSubmit(TEntity entity)
        {
            deletes.Add(entity);
        }

        void ITable.Submit(Dictionary<string, JsonElement> stored)
        {
            Rows.RemoveAll(deletes.Contains);
            Rows.AddRange(inserts);
            inserts.Clear();
            deletes.Clear();
            stored[typeof(TEntity).Name] = JsonSerializer.SerializeToElement(Rows);
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TableAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
    }
}
