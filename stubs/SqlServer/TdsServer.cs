// Stand-in for SQL Server, which cannot be had here: a small TDS server on 127.0.0.1 that
// SqlClient connects to. It answers pre-login without encryption, acknowledges LOGIN7 whatever
// the credentials, and runs each SQL batch on a new in-memory SQLite database made from the
// schema file at start, answering result sets, row counts and errors (as error tokens). Values
// come as parameters through sp_executesql, as SqlClient sends a command that has parameters.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        private const byte PKT_SQLBATCH = 0x01, PKT_RPC = 0x03, PKT_REPLY = 0x04, PKT_ATTENTION = 0x06, PKT_LOGIN7 = 0x10, PKT_PRELOGIN = 0x12;
        private const byte TOKEN_DONE = 0xFD, TOKEN_DONEPROC = 0xFE, TOKEN_DONEINPROC = 0xFF;
        private const ushort SP_EXECUTESQL = 10;
        private const ushort DONE_FINAL = 0x00, DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
        private const byte TYPE_INTN = 0x26, TYPE_BITN = 0x68, TYPE_FLTN = 0x6D, TYPE_NVARCHAR = 0xE7, TYPE_VARBINARY = 0xA5;
        private static readonly byte[] COLLATION = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS

        private readonly TcpListener m_oListener;
        private readonly SqliteConnection m_oDatabase;
        private readonly object m_oLock = new object();

        public TdsServer(int nPort, string sSchemaSql)
        {
            m_oDatabase = new SqliteConnection("Data Source=:memory:");
            m_oDatabase.Open();
            using (SqliteCommand oCommand = new SqliteCommand(ToSqlite(sSchemaSql), m_oDatabase))
            {
                oCommand.ExecuteNonQuery();
            }
            m_oListener = new TcpListener(IPAddress.Loopback, nPort);
        }

        public int Port
        {
            get { return ((IPEndPoint)m_oListener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            int nPort = int.Parse(ConfigurationManager.AppSettings["Port"]);
            string sSchema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["SchemaFile"]));
            new TdsServer(nPort, sSchema).Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}", nPort);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            m_oListener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_oListener.Stop();
        }

        private void AcceptLoop()
        {
            for (; ; )
            {
                TcpClient oClient;
                try
                {
                    oClient = m_oListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Serve(oClient)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient oClient)
        {
            Session oSession = new Session();
            using (oClient)
            {
                NetworkStream oStream = oClient.GetStream();
                try
                {
                    for (; ; )
                    {
                        byte nType;
                        byte[] aMessage = ReadMessage(oStream, out nType);
                        if (aMessage == null) return;
                        Tokens oReply = new Tokens(oSession);
                        switch (nType)
                        {
                            case PKT_PRELOGIN: oReply = PreLogin(oSession); break;
                            case PKT_LOGIN7: Login(aMessage, oSession, oReply); break;
                            case PKT_SQLBATCH: RunBatch(BatchText(aMessage, oSession), null, oReply); break;
                            case PKT_RPC: RunRpc(aMessage, oSession, oReply); break;
                            // An attention is answered at once with an acknowledging DONE. A batch
                            // here runs to its end before the next message is read, so nothing is
                            // left to cancel, whereas SQL Server stops the running request.
                            case PKT_ATTENTION: oReply.Done(DONE_ATTN, 0); break;
                            default:
                                oReply.Error(string.Format("The SQL Server stand-in does not take requests of type {0}.", nType));
                                oReply.Done(DONE_ERROR, 0);
                                break;
                        }
                        WriteMessage(oStream, oReply.ToArray(), oSession.PacketSize);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        private class Session
        {
            public uint TdsVersion = 0x74000004;
            public int PacketSize = 4096;

            public bool Is72OrLater
            {
                get { return (TdsVersion >> 24) >= 0x72; }
            }
        }

        #region Packets

        private static byte[] ReadMessage(Stream oStream, out byte nType)
        {
            MemoryStream oMessage = new MemoryStream();
            byte[] aHeader = new byte[8];
            nType = 0;
            for (; ; )
            {
                if (!ReadFully(oStream, aHeader, 8)) return null;
                nType = aHeader[0];
                int nLength = (aHeader[2] << 8) | aHeader[3];
                byte[] aData = new byte[nLength - 8];
                if (!ReadFully(oStream, aData, aData.Length)) return null;
                oMessage.Write(aData, 0, aData.Length);
                if ((aHeader[1] & 0x01) != 0) return oMessage.ToArray();
            }
        }

        private static bool ReadFully(Stream oStream, byte[] aBuffer, int nCount)
        {
            int nRead = 0;
            while (nRead < nCount)
            {
                int n = oStream.Read(aBuffer, nRead, nCount - nRead);
                if (n <= 0) return false;
                nRead += n;
            }
            return true;
        }

        private static void WriteMessage(Stream oStream, byte[] aData, int nPacketSize)
        {
            int nOffset = 0;
            byte nPacketId = 1;
            do
            {
                int nChunk = Math.Min(nPacketSize - 8, aData.Length - nOffset);
                byte[] aPacket = new byte[nChunk + 8];
                aPacket[0] = PKT_REPLY;
                aPacket[1] = (byte)(nOffset + nChunk == aData.Length ? 0x01 : 0x00);
                aPacket[2] = (byte)(aPacket.Length >> 8);
                aPacket[3] = (byte)aPacket.Length;
                aPacket[6] = nPacketId++;
                Buffer.BlockCopy(aData, nOffset, aPacket, 8, nChunk);
                oStream.Write(aPacket, 0, aPacket.Length);
                nOffset += nChunk;
            } while (nOffset < aData.Length);
            oStream.Flush();
        }

        #endregion

        #region Requests

        /// <summary>
        /// Encryption is declined, so the whole session stays in plain text, LOGIN7 included; SQL
        /// Server would at least encrypt the login packet.
        /// </summary>
        private static Tokens PreLogin(Session oSession)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT and MARS (off), then the terminator.
            byte[][] aOptions = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] aTokens = { 0x00, 0x01, 0x02, 0x04 };
            Tokens oReply = new Tokens(oSession);
            int nOffset = aOptions.Length * 5 + 1;
            for (int i = 0; i < aOptions.Length; i++)
            {
                oReply.Byte(aTokens[i]);
                oReply.UInt16BE(nOffset);
                oReply.UInt16BE(aOptions[i].Length);
                nOffset += aOptions[i].Length;
            }
            oReply.Byte(0xFF);
            foreach (byte[] aOption in aOptions) oReply.Bytes(aOption);
            return oReply;
        }

        /// <summary>
        /// The user name and password in LOGIN7 are never read, so every login succeeds, unlike SQL
        /// Server, which checks them. Only the TDS version, the packet size and the database name
        /// are taken.
        /// </summary>
        private static void Login(byte[] aLogin, Session oSession, Tokens oReply)
        {
            oSession.TdsVersion = BitConverter.ToUInt32(aLogin, 4);
            int nPacketSize = BitConverter.ToInt32(aLogin, 8);
            if (nPacketSize >= 512 && nPacketSize <= 32767) oSession.PacketSize = nPacketSize;
            int nDatabase = BitConverter.ToUInt16(aLogin, 68), nDatabaseLength = BitConverter.ToUInt16(aLogin, 70);
            string sDatabase = nDatabaseLength > 0 ? Encoding.Unicode.GetString(aLogin, nDatabase, nDatabaseLength * 2) : "master";

            // A database named at login is acknowledged as current whether or not it exists, and
            // every session then uses the same SQLite database; SQL Server rejects a login to a
            // missing database.
            oReply.EnvChange(1, sDatabase, "master");
            oReply.Byte(0xE3);
            oReply.UInt16(3 + COLLATION.Length);
            oReply.Byte(7);
            oReply.Byte((byte)COLLATION.Length);
            oReply.Bytes(COLLATION);
            oReply.Byte(0);

            byte[] aName = Encoding.Unicode.GetBytes("SQL Server stand-in");
            oReply.Byte(0xAD);
            oReply.UInt16(1 + 4 + 1 + aName.Length + 4);
            oReply.Byte(1);
            oReply.UInt16BE((int)(oSession.TdsVersion >> 16));
            oReply.UInt16BE((int)(oSession.TdsVersion & 0xFFFF));
            oReply.Byte((byte)(aName.Length / 2));
            oReply.Bytes(aName);
            oReply.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });

            string sPacketSize = oSession.PacketSize.ToString(CultureInfo.InvariantCulture);
            oReply.EnvChange(4, sPacketSize, sPacketSize);
            oReply.Done(DONE_FINAL, 0);
        }

        /// <summary>
        /// From TDS 7.2 on, a request starts with ALL_HEADERS, whose first DWORD is its length.
        /// </summary>
        private static int HeadersLength(byte[] aRequest, Session oSession)
        {
            return oSession.Is72OrLater ? BitConverter.ToInt32(aRequest, 0) : 0;
        }

        private static string BatchText(byte[] aBatch, Session oSession)
        {
            int nStart = HeadersLength(aBatch, oSession);
            return Encoding.Unicode.GetString(aBatch, nStart, aBatch.Length - nStart);
        }

        /// <summary>
        /// Runs a batch; with parameters (from sp_executesql) it answers as a procedure does.
        /// </summary>
        private void RunBatch(string sSQL, List<SqliteParameter> aParameters, Tokens oReply)
        {
            bool bResults = false, bProcedure = aParameters != null;
            byte nDone = bProcedure ? TOKEN_DONEINPROC : TOKEN_DONE;
            ushort nLast = bProcedure ? DONE_MORE : DONE_FINAL; // a procedure ends with its DONEPROC
            // Batches from all sessions run one at a time on the one shared SQLite connection,
            // whereas SQL Server runs sessions concurrently.
            lock (m_oLock)
            {
                try
                {
                    using (SqliteCommand oCommand = new SqliteCommand(ToSqlite(sSQL), m_oDatabase))
                    {
                        if (bProcedure) oCommand.Parameters.AddRange(aParameters.ToArray());
                        using (SqliteDataReader oReader = oCommand.ExecuteReader())
                        {
                            do
                            {
                                if (oReader.FieldCount == 0) continue;
                                WriteResult(oReader, oReply, nDone);
                                bResults = true;
                            } while (oReader.NextResult());
                            oReader.Close();
                            if (!bResults) oReply.Done((ushort)(DONE_COUNT | nLast), Math.Max(oReader.RecordsAffected, 0), nDone);
                            else if (!bProcedure) oReply.Done(DONE_FINAL, 0, nDone);
                        }
                    }
                }
                catch (SqliteException e)
                {
                    oReply.Error(e.Message);
                    oReply.Done((ushort)(DONE_ERROR | nLast), 0, nDone);
                }
            }
            if (bProcedure)
            {
                // The return status is always 0, unlike SQL Server, which returns the procedure's
                // own status.
                oReply.Byte(0x79); // RETURNSTATUS
                oReply.UInt32(0);
                oReply.Done(DONE_FINAL, 0, TOKEN_DONEPROC);
            }
        }

        /// <summary>
        /// Takes sp_executesql: the statement, the declaration of its parameters, then their values.
        /// </summary>
        private void RunRpc(byte[] aRpc, Session oSession, Tokens oReply)
        {
            int nPos = HeadersLength(aRpc, oSession);
            ushort nNameLength = BitConverter.ToUInt16(aRpc, nPos);
            ushort nProcId = nNameLength == 0xFFFF ? BitConverter.ToUInt16(aRpc, nPos + 2) : (ushort)0;
            // A stored-procedure call sent by name, rather than by a well-known id, leaves nProcId
            // at 0 and fails here too, so CommandType.StoredProcedure commands never run.
            if (nProcId != SP_EXECUTESQL)
            {
                oReply.Error("The SQL Server stand-in runs no procedure but sp_executesql.");
                oReply.Done(DONE_ERROR, 0, TOKEN_DONEPROC);
                return;
            }
            nPos += 6; // ProcID switch, ProcID, OptionFlags
            List<SqliteParameter> aParameters = new List<SqliteParameter>();
            string sSQL = null;
            try
            {
                for (int i = 0; nPos < aRpc.Length; i++)
                {
                    string sName = Encoding.Unicode.GetString(aRpc, nPos + 1, aRpc[nPos] * 2);
                    nPos += 1 + aRpc[nPos] * 2 + 1; // name, status flags
                    object oValue = ReadValue(aRpc, ref nPos);
                    if (i == 0) sSQL = (string)oValue;
                    else if (i > 1) aParameters.Add(new SqliteParameter(sName, oValue));
                }
            }
            catch (NotSupportedException e)
            {
                oReply.Error(e.Message);
                oReply.Done(DONE_ERROR, 0, TOKEN_DONEPROC);
                return;
            }
            RunBatch(sSQL, aParameters, oReply);
        }

        /// <summary>
        /// Reads a parameter's TYPE_INFO and value, for the types that SqlClient sends.
        /// </summary>
        private static object ReadValue(byte[] a, ref int nPos)
        {
            byte nType = a[nPos++];
            switch (nType)
            {
                case TYPE_INTN:
                case TYPE_BITN:
                case TYPE_FLTN:
                    {
                        nPos++; // max length
                        int nLength = a[nPos++];
                        int nStart = nPos;
                        nPos += nLength;
                        if (nLength == 0) return DBNull.Value;
                        if (nType == TYPE_BITN) return a[nStart] != 0;
                        if (nType == TYPE_FLTN) return nLength == 8 ? BitConverter.ToDouble(a, nStart) : BitConverter.ToSingle(a, nStart);
                        return nLength == 8 ? BitConverter.ToInt64(a, nStart) : nLength == 4 ? BitConverter.ToInt32(a, nStart) : nLength == 2 ? BitConverter.ToInt16(a, nStart) : (long)a[nStart];
                    }
                case TYPE_NVARCHAR:
                case 0xEF: // NCHAR
                case TYPE_VARBINARY:
                    {
                        ushort nMax = BitConverter.ToUInt16(a, nPos);
                        nPos += 2 + (nType == TYPE_VARBINARY ? 0 : COLLATION.Length);
                        MemoryStream oData = new MemoryStream();
                        if (nMax == 0xFFFF)
                        {
                            // PLP: the total length, then parts until an empty one.
                            bool bNull = BitConverter.ToUInt64(a, nPos) == ulong.MaxValue;
                            nPos += 8;
                            if (bNull) return DBNull.Value;
                            for (int nPart = BitConverter.ToInt32(a, nPos); nPart > 0; nPart = BitConverter.ToInt32(a, nPos))
                            {
                                oData.Write(a, nPos + 4, nPart);
                                nPos += 4 + nPart;
                            }
                            nPos += 4;
                        }
                        else
                        {
                            ushort nLength = BitConverter.ToUInt16(a, nPos);
                            nPos += 2;
                            if (nLength == 0xFFFF) return DBNull.Value;
                            oData.Write(a, nPos, nLength);
                            nPos += nLength;
                        }
                        if (nType == TYPE_VARBINARY) return oData.ToArray();
                        return Encoding.Unicode.GetString(oData.ToArray());
                    }
                default:
                    // A parameter of any other type, such as datetime or decimal, fails the whole
                    // call here, whereas SQL Server would accept it.
                    throw new NotSupportedException(string.Format("The SQL Server stand-in takes no parameter of type 0x{0:X2}.", nType));
            }
        }

        private static void WriteResult(SqliteDataReader oReader, Tokens oReply, byte nDone)
        {
            int nColumns = oReader.FieldCount;
            List<object[]> aRows = new List<object[]>();
            while (oReader.Read())
            {
                object[] aRow = new object[nColumns];
                oReader.GetValues(aRow);
                aRows.Add(aRow);
            }

            byte[] aTypes = new byte[nColumns];
            byte[] aSizes = new byte[nColumns];
            oReply.Byte(0x81);
            oReply.UInt16(nColumns);
            for (int i = 0; i < nColumns; i++)
            {
                ColumnType(oReader.GetDataTypeName(i), aRows, i, out aTypes[i], out aSizes[i]);
                if (oReply.Session.Is72OrLater) oReply.UInt32(0); else oReply.UInt16(0);
                // Every column is described as nullable with user type 0, and text and binary
                // columns as MAX types, whatever the table declares; SQL Server gives each
                // column's declared nullability, type and length.
                oReply.UInt16(0x0001); // nullable
                oReply.Byte(aTypes[i]);
                if (aTypes[i] == TYPE_NVARCHAR || aTypes[i] == TYPE_VARBINARY)
                {
                    oReply.UInt16(0xFFFF); // (MAX): values are sent in parts
                    if (aTypes[i] == TYPE_NVARCHAR) oReply.Bytes(COLLATION);
                }
                else
                {
                    oReply.Byte(aSizes[i]);
                }
                oReply.BVarChar(oReader.GetName(i));
            }

            foreach (object[] aRow in aRows)
            {
                oReply.Byte(0xD1);
                for (int i = 0; i < nColumns; i++)
                {
                    oReply.Value(aTypes[i], aSizes[i], aRow[i]);
                }
            }
            oReply.Done(DONE_COUNT | DONE_MORE, aRows.Count, nDone);
        }

        /// <summary>
        /// The TDS type of a column: from its declared type, or from its values when it has none.
        /// </summary>
        private static void ColumnType(string sDeclared, List<object[]> aRows, int nColumn, out byte nType, out byte nSize)
        {
            string s = (sDeclared ?? "").ToUpperInvariant();
            if (s == "")
            {
                bool bInt = true, bLong = false, bReal = false, bBlob = false;
                foreach (object[] aRow in aRows)
                {
                    object o = aRow[nColumn];
                    if (o == null || o is DBNull) continue;
                    bInt &= o is long || o is int;
                    bLong |= o is long && ((long)o < int.MinValue || (long)o > int.MaxValue);
                    bReal |= o is double;
                    bBlob |= o is byte[];
                }
                s = bBlob ? "BLOB" : bReal ? "REAL" : bInt && aRows.Count > 0 ? (bLong ? "BIGINT" : "INT") : "TEXT";
            }
            nSize = 0;
            // A declared type matching none of these, such as DATETIME or DECIMAL, comes back as
            // nvarchar, so the client gets text where SQL Server would return a date or a number.
            if (s.Contains("BIGINT")) { nType = TYPE_INTN; nSize = 8; }
            else if (s.Contains("INT")) { nType = TYPE_INTN; nSize = 4; }
            else if (s.StartsWith("BIT") || s.StartsWith("BOOL")) { nType = TYPE_BITN; nSize = 1; }
            else if (s.Contains("REAL") || s.Contains("FLOA") || s.Contains("DOUB")) { nType = TYPE_FLTN; nSize = 8; }
            else if (s.Contains("BLOB") || s.Contains("BINARY")) nType = TYPE_VARBINARY;
            else nType = TYPE_NVARCHAR;
        }

        /// <summary>
        /// SQLite reads T-SQL's tables once IDENTITY(seed, increment) is dropped: an INTEGER
        /// PRIMARY KEY numbers its rows by itself.
        /// </summary>
        private static string ToSqlite(string sSQL)
        {
            // Only IDENTITY is rewritten. Other T-SQL, such as TOP or GETDATE(), reaches SQLite
            // unchanged and fails there as a SQLite error.
            return Regex.Replace(sSQL, @"\bIDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "", RegexOptions.IgnoreCase);
        }

        #endregion

        /// <summary>
        /// A token stream, written little-endian as TDS wants but where it says otherwise.
        /// </summary>
        private class Tokens
        {
            private readonly MemoryStream m_oData = new MemoryStream();
            private readonly BinaryWriter m_oWriter;
            public readonly Session Session;

            public Tokens(Session oSession)
            {
                Session = oSession;
                m_oWriter = new BinaryWriter(m_oData);
            }

            public byte[] ToArray() { m_oWriter.Flush(); return m_oData.ToArray(); }
            public void Byte(byte n) { m_oWriter.Write(n); }
            public void Bytes(byte[] a) { m_oWriter.Write(a); }
            public void UInt16(int n) { m_oWriter.Write((ushort)n); }
            public void UInt16BE(int n) { m_oWriter.Write((byte)(n >> 8)); m_oWriter.Write((byte)n); }
            public void UInt32(uint n) { m_oWriter.Write(n); }
            public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
            public void UsVarChar(string s) { UInt16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

            public void EnvChange(byte nType, string sNew, string sOld)
            {
                Byte(0xE3);
                UInt16(1 + 1 + sNew.Length * 2 + 1 + sOld.Length * 2);
                Byte(nType);
                BVarChar(sNew);
                BVarChar(sOld);
            }

            public void Done(ushort nStatus, long nRowCount, byte nToken = TOKEN_DONE)
            {
                Byte(nToken);
                UInt16(nStatus);
                UInt16(0);
                if (Session.Is72OrLater) m_oWriter.Write(nRowCount); else m_oWriter.Write((int)nRowCount);
            }

            public void Error(string sMessage)
            {
                const string SERVER = "SQLSTANDIN";
                Byte(0xAA);
                UInt16(4 + 1 + 1 + 2 + sMessage.Length * 2 + 1 + SERVER.Length * 2 + 1 + (Session.Is72OrLater ? 4 : 2));
                // Every error carries number 50000, state 1 and class 16 whatever its cause, along
                // with SQLite's own message, so code that tests SqlException.Number for SQL
                // Server's error numbers never sees them.
                m_oWriter.Write(50000); // number
                Byte(1);                // state
                Byte(16);               // class: an error that the client raises
                UsVarChar(sMessage);
                BVarChar(SERVER);
                BVarChar("");
                if (Session.Is72OrLater) m_oWriter.Write(1); else UInt16(1);
            }

            public void Value(byte nType, byte nSize, object oValue)
            {
                bool bNull = oValue == null || oValue is DBNull;
                switch (nType)
                {
                    case TYPE_INTN:
                        Byte(bNull ? (byte)0 : nSize);
                        if (bNull) return;
                        if (nSize == 8) m_oWriter.Write(Convert.ToInt64(oValue)); else m_oWriter.Write(Convert.ToInt32(oValue));
                        return;
                    case TYPE_BITN:
                        Byte(bNull ? (byte)0 : (byte)1);
                        if (!bNull) Byte(Convert.ToBoolean(oValue) ? (byte)1 : (byte)0);
                        return;
                    case TYPE_FLTN:
                        Byte(bNull ? (byte)0 : (byte)8);
                        if (!bNull) m_oWriter.Write(Convert.ToDouble(oValue));
                        return;
                    default:
                        // PLP: the total length, then one part and the terminating empty part.
                        if (bNull) { m_oWriter.Write(ulong.MaxValue); return; }
                        byte[] a = oValue as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(oValue, CultureInfo.InvariantCulture));
                        m_oWriter.Write((ulong)a.Length);
                        if (a.Length > 0) { UInt32((uint)a.Length); Bytes(a); }
                        UInt32(0);
                        return;
                }
            }
        }
    }
}
