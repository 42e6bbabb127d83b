// Part of the SQL Server stand-in: keeps the procedures of the script and runs T-SQL on SQLite.
// It takes CREATE TABLE (int identity(1,1) primary key), CREATE VIEW, CREATE PROCEDURE
// name @p type, ... AS [BEGIN] [SET NOCOUNT ON] statements [END], and in a statement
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
            public int Count;                 // rows changed; -1 under SET NOCOUNT ON
        }

        class Procedure
        {
            public string[] Statements;
            public bool NoCount;
        }

        readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
        readonly Dictionary<string, Procedure> procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        public TSql(string script)
        {
            db.Open();
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match create = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(\w+)(.*?)\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (!create.Success)
                {
                    if (batch.Trim().Length > 0) Run(new[] { batch }, false, new List<KeyValuePair<string, object>>());
                    continue;
                }
                string body = Regex.Replace(create.Groups[3].Value.Trim(), @"^BEGIN\b(.*)\bEND$", "$1", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                Procedure procedure = new Procedure();
                procedure.NoCount = Regex.IsMatch(body, @"SET\s+NOCOUNT\s+ON", RegexOptions.IgnoreCase);
                body = Regex.Replace(body, @"SET\s+NOCOUNT\s+ON", "", RegexOptions.IgnoreCase);
                procedure.Statements = body.Split(';').Where(s => s.Trim().Length > 0).ToArray();
                procedures[create.Groups[1].Value] = procedure;
            }
        }

        public List<Result> Call(string name, List<KeyValuePair<string, object>> parameters)
        {
            Procedure procedure;
            if (!procedures.TryGetValue(name, out procedure))
                throw new KeyNotFoundException("Could not find stored procedure '" + name + "'.");
            return Run(procedure.Statements, procedure.NoCount, parameters);
        }

        public List<Result> Run(string[] statements, bool noCount, List<KeyValuePair<string, object>> parameters)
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
                            result.IsInt = Enumerable.Range(0, reader.FieldCount)
                                .Select(i => reader.GetDataTypeName(i).ToUpperInvariant().Contains("INT")).ToArray();
                            while (reader.Read())
                                result.Rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : reader.GetValue(i)).ToArray());
                        }
                        while (reader.NextResult()) { }
                        result.Count = noCount ? -1 : reader.RecordsAffected;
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
