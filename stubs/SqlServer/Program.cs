// Stand-in for Microsoft SQL Server, not the real server: it speaks the part of the TDS
// protocol that System.Data.SqlClient uses here (PRELOGIN without TLS, LOGIN7, RPC) on
// 127.0.0.1, and runs the T-SQL of the schema script and of each call on an in-memory
// SQLite database (see TSql.cs). Start: dotnet run --project stubs/SqlServer -- PORT SCRIPT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        static readonly Encoding Ucs2 = Encoding.Unicode;
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), File.ReadAllText(args[1]));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Runs the script on a new database and serves it on 127.0.0.1:port.</summary>
        public static TcpListener Start(int port, string script)
        {
            TSql db = new TSql(script);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client, db)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Serve(TcpClient client, TSql db)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte type;
                byte[] message;
                while ((message = Receive(stream, out type)) != null)
                {
                    MemoryStream answer = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(answer);
                    // Only PRELOGIN, LOGIN7 and RPC messages are handled. Any other type, such as
                    // a plain SQL batch, closes the connection here, where SQL Server would run
                    // it.
                    if (type == 0x12) Prelogin(w);
                    else if (type == 0x10) Login(w);
                    else if (type == 0x03) Rpc(new BinaryReader(new MemoryStream(message)), w, db);
                    else return;
                    Send(stream, answer.ToArray());
                }
            }
        }

        // A message is one or more packets; status bit 0x01 marks the last one.
        static byte[] Receive(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                try { stream.ReadExactly(header); }
                catch (EndOfStreamException) { return null; }
                catch (IOException) { return null; }
                type = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(body);
                message.Write(body);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(4096 - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                byte[] header = { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packetId++, 0 };
                stream.Write(header);
                stream.Write(data, offset, size);
                offset += size;
            } while (offset < data.Length);
        }

        static void Prelogin(BinaryWriter w)
        {
            w.Write(new byte[]
            {
                0x00, 0, 26, 0, 6,   // VERSION
                0x01, 0, 32, 0, 1,   // ENCRYPTION
                0x02, 0, 33, 0, 1,   // INSTOPT
                0x03, 0, 34, 0, 0,   // THREADID
                0x04, 0, 34, 0, 1,   // MARS
                0xFF,
                15, 0, 0x07, 0xD0, 0, 0,
                0x02,                // encryption not supported: no TLS
                0,
                0
            });
        }

        /// <summary>
        /// Any login is accepted without checking the user name or password, unlike SQL Server,
        /// which rejects unknown logins.
        /// </summary>
        static void Login(BinaryWriter w)
        {
            Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)5); t.Write(Collation); t.Write((byte)0); });
            Token(w, 0xE3, t => { t.Write((byte)4); BVarChar(t, "4096"); BVarChar(t, "4096"); });
            Token(w, 0xAD, t => { t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 0x04 }); BVarChar(t, "SQL Server stand-in"); t.Write(new byte[] { 15, 0, 0x07, 0xD0 }); });
            Done(w, 0xFD, 0, 0);
        }

        static void Rpc(BinaryReader r, BinaryWriter w, TSql db)
        {
            r.ReadBytes(r.ReadInt32() - 4);   // ALL_HEADERS
            int nameLength = r.ReadUInt16();
            string procedure = nameLength == 0xFFFF && r.ReadUInt16() == 10 ? null : Ucs2.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16();                   // option flags
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Ucs2.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte();                 // status flags
                byte type = r.ReadByte();
                object value;
                // Only int and nvarchar parameters are read. Any other type throws outside the
                // catch below and ends the connection, while SQL Server accepts every parameter
                // type.
                if (type == 0x26)
                {
                    r.ReadByte();
                    byte[] bytes = r.ReadBytes(r.ReadByte());
                    value = bytes.Length == 0 ? null : BitConverter.ToInt32(bytes);
                }
                else if (type == 0xE7)
                {
                    r.ReadBytes(2 + 5);
                    int length = r.ReadUInt16();
                    value = length == 0xFFFF ? null : Ucs2.GetString(r.ReadBytes(length));
                }
                else throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
                parameters.Add(new KeyValuePair<string, object>(name, value));
            }
            try
            {
                // sp_executesql: @stmt, @params, then the named parameters
                foreach (TSql.Result result in procedure == null
                    ? db.Run(new[] { (string)parameters[0].Value }, parameters.GetRange(2, parameters.Count - 2))
                    : db.Call(procedure, parameters))
                {
                    if (result.Columns == null)
                    {
                        Done(w, 0xFF, result.Count < 0 ? 0x01 : 0x11, Math.Max(result.Count, 0));
                        continue;
                    }
                    ColumnMetadata(w, result);
                    foreach (object[] row in result.Rows) Row(w, result, row);
                    Done(w, 0xFF, 0x01, 0);
                }
                // The return status is always 0, where SQL Server sends the value the procedure
                // returns.
                w.Write((byte)0x79);
                w.Write(0);
                Done(w, 0xFE, 0, 0);
            }
            catch (Exception e) when (e is Microsoft.Data.Sqlite.SqliteException || e is KeyNotFoundException)
            {
                Token(w, 0xAA, t =>
                {
                    // Every failure goes out as error 50000, state 1, severity 16, carrying the
                    // SQLite or lookup message. SQL Server sends its own numbers and messages,
                    // such as 2812 for a missing procedure.
                    t.Write(50000);
                    t.Write((byte)1);
                    t.Write((byte)16);
                    t.Write((ushort)e.Message.Length);
                    t.Write(Ucs2.GetBytes(e.Message));
                    BVarChar(t, "");
                    BVarChar(t, procedure ?? "");
                    t.Write(1);
                });
                Done(w, 0xFE, 0x02, 0);
            }
        }

        static void ColumnMetadata(BinaryWriter w, TSql.Result result)
        {
            w.Write((byte)0x81);
            w.Write((ushort)result.Columns.Count);
            for (int i = 0; i < result.Columns.Count; i++)
            {
                w.Write(0);                   // user type
                w.Write((ushort)0x0001);      // nullable
                // Every column is described as nullable, and as either a 4-byte int or an nvarchar
                // of 8000 bytes, whatever its real type. SQL Server reports each column's declared
                // type and nullability.
                if (result.IsInt[i])
                {
                    w.Write((byte)0x26);
                    w.Write((byte)4);
                }
                else
                {
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                }
                BVarChar(w, result.Columns[i]);
            }
        }

        static void Row(BinaryWriter w, TSql.Result result, object[] row)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                if (result.IsInt[i])
                {
                    w.Write((byte)(row[i] == null ? 0 : 4));
                    if (row[i] != null) w.Write(Convert.ToInt32(row[i]));
                }
                else if (row[i] == null) w.Write((ushort)0xFFFF);
                else
                {
                    byte[] text = Ucs2.GetBytes(Convert.ToString(row[i]));
                    w.Write((ushort)text.Length);
                    w.Write(text);
                }
            }
        }

        // DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF); status 0x10 says the count is valid
        static void Done(BinaryWriter w, byte token, int status, long count)
        {
            w.Write(token);
            w.Write((ushort)status);
            w.Write((ushort)0);           // current command
            w.Write(count);
        }

        static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            MemoryStream data = new MemoryStream();
            body(new BinaryWriter(data));
            w.Write(token);
            w.Write((ushort)data.Length);
            w.Write(data.ToArray());
        }

        static void BVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Ucs2.GetBytes(text));
        }
    }
}
