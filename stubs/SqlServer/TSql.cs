// Part of the SQL Server stand-in: keeps the procedures of the script and runs T-SQL on SQLite.
// It takes CREATE TABLE (int identity(1,1) primary key), CREATE VIEW, CREATE PROCEDURE
// name @p type, ... AS statement, and in a statement
// '...'+@p+'...' as concatenation; SQLite itself reads [column] as a name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public class TSql
    {
        public class Result
        {
            public List<string> Columns;
            public bool[] IsInt;
            public List<object[]> Rows = new List<object[]>();
            public int Count;                 // rows changed
        }

        readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
        readonly Dictionary<string, string[]> procedures = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public TSql(string script)
        {
            db.Open();
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match create = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(\w+)(.*?)\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (!create.Success)
                {
                    if (batch.Trim().Length > 0) Run(new[] { batch }, new List<KeyValuePair<string, object>>());
                    continue;
                }
                // The parameter list in group 2 is dropped and the body is cut at every semicolon.
                // Unlike SQL Server, no parameter is checked for presence or type, and each piece
                // runs alone with all passed parameters bound.
                procedures[create.Groups[1].Value] = create.Groups[3].Value.Split(';').Where(s => s.Trim().Length > 0).ToArray();
            }
        }

        public List<Result> Call(string name, List<KeyValuePair<string, object>> parameters)
        {
            string[] statements;
            if (!procedures.TryGetValue(name, out statements))
                throw new KeyNotFoundException("Could not find stored procedure '" + name + "'.");
            return Run(statements, parameters);
        }

        public List<Result> Run(string[] statements, List<KeyValuePair<string, object>> parameters)
        {
            List<Result> results = new List<Result>();
            lock (db)
            {
                foreach (string statement in statements)
                {
                    SqliteCommand command = db.CreateCommand();
                    command.CommandText = ToSqlite(statement);
                    foreach (KeyValuePair<string, object> parameter in parameters)
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        Result result = new Result();
                        if (reader.FieldCount > 0)
                        {
                            result.Columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
                            // A column counts as int only when the type name SQLite gives contains
                            // INT, and every other column goes out as text; SQL Server keeps each
                            // column's own type.
                            result.IsInt = Enumerable.Range(0, reader.FieldCount)
                                .Select(i => reader.GetDataTypeName(i).ToUpperInvariant().Contains("INT")).ToArray();
                            while (reader.Read())
                                result.Rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : reader.GetValue(i)).ToArray());
                        }
                        while (reader.NextResult()) { }
                        result.Count = reader.RecordsAffected;
                        results.Add(result);
                    }
                }
            }
            return results;
        }

        static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)\s+primary\s+key", "integer primary key autoincrement", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"'\s*\+|\+\s*'", m => m.Value[0] == '\'' ? "'||" : "||'");
        }
    }
}
