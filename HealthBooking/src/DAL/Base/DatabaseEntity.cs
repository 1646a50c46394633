/*
 * Wraps one SQLite table mapped to T behind a lock, offering reads, insert-or-replace, bulk
 * insert, delete by key and a full wipe. GetInstance returns a fresh wrapper around the given
 * connection on each call.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using HealthBooking.DAL.Brokerage.Base;

namespace HealthBooking.DAL.Base
{
    public class DatabaseEntity<T>  where T : IEntity, new()
    {
        /// <summary>
        /// Static in a generic class, so each closed type T gets its own lock; operations on
        /// different tables do not block each other.
        /// </summary>
        protected static object Lock = new object();

        protected SQLiteConnection dbConnection;

        public static void Create(SQLiteConnection dbConnection)
        {

            dbConnection.CreateTable<T>();
        }

        public static DatabaseEntity<T> GetInstance(SQLiteConnection dbConnection)
        {
            return new DatabaseEntity<T>(dbConnection);
        }

        public DatabaseEntity(SQLiteConnection dbConnection)
        {
            this.dbConnection = dbConnection;
        }

        /// <summary>
        /// Gets a list of T entities.
        /// </summary>
        public IEnumerable<T> Get()
        {
            lock (Lock)
            {
                // ToList runs the query inside the lock, so callers receive a finished list.
                return dbConnection.Table<T>().Select(i => i).ToList();
            }
        }

        public TableQuery<T> GetListQuery()
        {
            lock (Lock)
            {
                // Only building the query is locked; it runs later, when enumerated, outside the
                // lock.
                return dbConnection.Table<T>();
            }
        }

        public void Save(T entity)
        {
            lock (Lock)
            {
                dbConnection.InsertOrReplace(entity);
            }
        }

		public void Save(IEnumerable<T> list)
		{
			lock (Lock)
			{
				// Passing true wraps all inserts in one transaction, so a row that fails, such as
				// a duplicate primary key, rolls back the whole batch.
				dbConnection.InsertAll(list, true);
			}
		}

        public int DeleteRecord(int objId)
        {
            lock (Lock)
            {
                // Deletes by primary key and returns the count of rows removed, 0 when no row
                // matches.
                return dbConnection.Delete<T>(objId);
            }
        }

        public void DeleteRecords()
        {
            lock (Lock)
            {
                // Dropping and recreating empties the table and rebuilds it from T's current
                // mapping.
                dbConnection.DropTable<T>();
                dbConnection.CreateTable<T>();
            }
        }

    }
}
