/*
 * Wraps one OLE DB connection and the transaction begun on it, so that several AccessBase objects
 * run their commands as one unit. The expected order is BeginTransaction, then AddDAL for each
 * object, then the objects' commands, then Commit or Rollback. Commit and Rollback close the
 * connection and clear both fields, so the same object can begin again.
 */
using System;
using System.Data;
using System.Data.OleDb; 

namespace weldaTor.Soft.AccessDBUtil
{
    public class AccesssTransaction : System.IDisposable
    {
        string connString = string.Empty;
        public AccesssTransaction(string ConnString)
        {
            connString = ConnString;
        }

        public void AddDAL(AccessBase accessBase)
        {
            // Copies the current connection and transaction into the object, so it has to follow
            // BeginTransaction. Called before it, both values are null and the object keeps
            // opening its own connections.
            if (accessBase != null)
            {
                accessBase.OleConn = m_oleConn;
                accessBase.OleTrans = m_oleTrans;
            }
        }

        
        public void BeginTransaction()
        {
            // Uses ReadCommitted when no level is given.
            this.BeginTransaction(IsolationLevel.ReadCommitted);
        }

        
        public void BeginTransaction(IsolationLevel level)
        {
            try
            {
                m_oleConn = this.OpenConnection();
                m_oleTrans = m_oleConn.BeginTransaction(level);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {

            }
        }

        
        public void Commit()
        {
            try
            {
                // Requires an earlier BeginTransaction, because m_oleTrans is otherwise null. The
                // finally block releases the transaction and closes the connection even when
                // Commit throws.
                m_oleTrans.Commit();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                m_oleTrans.Dispose();
                m_oleTrans = null;
                m_oleConn.Close();
                m_oleConn = null;
            }
        }

        
        public void Rollback()
        {
            try
            {
                // Undoes every command run through objects added with AddDAL since
                // BeginTransaction, then releases the transaction and connection as Commit does.
                m_oleTrans.Rollback();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                m_oleTrans.Dispose();
                m_oleTrans = null;
                m_oleConn.Close();
                m_oleConn = null;
            }
        }

        
        private OleDbConnection OpenConnection()
        {
            OleDbConnection conn = null;

            try
            {
                conn = new OleDbConnection(connString);
                conn.Open();
            }
            catch (Exception e)
            {
                throw e;
            }

            return conn;
        }

        private OleDbConnection m_oleConn;
        private OleDbTransaction m_oleTrans;

        #region IDisposable 成员

        public void Dispose()
        {
            // The connection is closed before the transaction is disposed, and closing a
            // connection rolls back a pending transaction. Disposing without Commit therefore
            // discards the work.
            if (m_oleConn != null)
            {
                m_oleConn.Close();
                m_oleConn = null;
            }

            if (m_oleTrans != null)
            {
                m_oleTrans.Dispose();
                m_oleTrans = null;
            }
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
