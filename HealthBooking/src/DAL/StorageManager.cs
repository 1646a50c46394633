/*
 * Single shared holder of the SQLite connection. Init must run before DBConnection is used. It
 * keeps the connection and calls DatabaseEntity<T>.Create for User, UserLanguage, UserFavorite and
 * Doctor.
 */
using HealthBooking.BL.Models.Users;
using HealthBooking.BL.Models.Users.Misc;
using HealthBooking.DAL.Base;
using SQLite;

namespace HealthBooking.DAL
{
    public sealed class StorageManager
    {
        /// <summary>
        /// Created when the class is first used; DBConnection stays null until Init is called.
        /// </summary>
        private static readonly StorageManager instance = new StorageManager();

        public static StorageManager Instance
        {
            get
            {
                return instance;
            }
        }

        public SQLiteConnection DBConnection { get; private set; }

        public void Init(SQLiteConnection sqlLiteConnection)
        {
            DBConnection = sqlLiteConnection;
            DatabaseEntity<User>.Create(sqlLiteConnection);
            DatabaseEntity<UserLanguage>.Create(sqlLiteConnection);
            DatabaseEntity<UserFavorite>.Create(sqlLiteConnection);
            DatabaseEntity<Doctor>.Create(sqlLiteConnection);
        }

        public StorageManager() { }
    }
}
