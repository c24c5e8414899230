/*
 * Stores save data in a SQLite file and opens a short-lived connection for each call. Open builds
 * the path under persistentDataPath, opens the file and runs the CREATE TABLE IF NOT EXISTS
 * statements once per path per process. Command binds positional values, which Scalar and Execute
 * use to get a single value or a count of changed rows. Item uses are counted in the times column
 * of one row per unique name.
 */
using System.Collections;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace SQLiter
{
    /// <summary>
    /// 存档数据库（SQLite）：data 表一个 key 一行，再次保存会替换；inventory 表按拾取顺序保存背包物品和剩余使用次数。
    /// 数据库文件在 Application.persistentDataPath 下，第一次使用时创建。
    /// </summary>
    public class SQLiteTT
    {
        private static SQLiteTT instance;

        public static SQLiteTT Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SQLiteTT();
                }
                return instance;
            }
        }

        //已建表的数据库文件
        private static string createdFile;

        private static SqliteConnection Open()
        {
            string file = Path.Combine(Application.persistentDataPath, "save.db");
            SqliteConnection con = new SqliteConnection("Data Source=" + file);
            con.Open();
            // createdFile is static, so tables are created only on the first open of a given path
            // in a process; later opens skip that statement.
            if (file != createdFile)
            {
                // The AUTOINCREMENT id records pickup order, and UNIQUE on name allows at most one
                // row per item.
                Command(con, "CREATE TABLE IF NOT EXISTS data (key TEXT PRIMARY KEY, level INTEGER, scene INTEGER, text TEXT);"
                    + "CREATE TABLE IF NOT EXISTS inventory (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT UNIQUE, level INTEGER, times INTEGER)").ExecuteNonQuery();
                createdFile = file;
            }
            return con;
        }

        //参数依次绑定为 $0、$1……
        private static SqliteCommand Command(SqliteConnection con, string sql, params object[] args)
        {
            SqliteCommand cmd = con.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                // Names are "$" plus the index: for the arguments ("a", 3), the command gets $0 =
                // "a" and $1 = 3, matching the placeholders in the SQL.
                cmd.Parameters.AddWithValue("$" + i, args[i]);
            }
            return cmd;
        }

        private static object Scalar(string sql, params object[] args)
        {
            using (SqliteConnection con = Open())
            {
                // ExecuteScalar returns the first column of the first row, or null when no row
                // matches. The connection closes when the using block ends.
                return Command(con, sql, args).ExecuteScalar();
            }
        }

        private static int Execute(string sql, params object[] args)
        {
            using (SqliteConnection con = Open())
            {
                // ExecuteNonQuery returns the number of rows changed, and Add_inventoryItem uses
                // that count to tell whether the item already exists.
                return Command(con, sql, args).ExecuteNonQuery();
            }
        }

        public void AddData(string key, int level, int scene, string text)
        {
            // INSERT OR REPLACE on the key primary key replaces the whole row, so level, scene and
            // text all take the new values.
            Execute("INSERT OR REPLACE INTO data (key, level, scene, text) VALUES ($0, $1, $2, $3)", key, level, scene, text);
        }

        //没有存过返回 "-1"
        public string GetValue(string key)
        {
            object text = Scalar("SELECT text FROM data WHERE key = $0", key);
            return text == null ? "-1" : (string)text;
        }

        //已有的物品增加使用次数
        public void Add_inventoryItem(string name, int level, int times)
        {
            // Example: a row with times 2 plus 3 becomes 5. With no row, the update changes 0 rows
            // and a new row with times 3 is inserted, keeping its level.
            if (Execute("UPDATE inventory SET times = times + $1 WHERE name = $0", name, times) == 0)
            {
                Execute("INSERT INTO inventory (name, level, times) VALUES ($0, $1, $2)", name, level, times);
            }
        }

        //使用一次，次数用完从背包移除；背包里没有返回 false
        public bool UseItem(string name)
        {
            // Example: times 2 becomes 1, while times 1 deletes the row, so GetItemCount then
            // reports 0.
            int times = GetItemCount(name);
            if (times <= 0)
            {
                return false;
            }
            if (times == 1)
            {
                Execute("DELETE FROM inventory WHERE name = $0", name);
            }
            else
            {
                Execute("UPDATE inventory SET times = times - 1 WHERE name = $0", name);
            }
            return true;
        }

        public int GetItemCount(string name)
        {
            object times = Scalar("SELECT times FROM inventory WHERE name = $0", name);
            // SQLite integers come back as long, so the value is unboxed to long before it is
            // narrowed to int.
            return times == null ? 0 : (int)(long)times;
        }

        //按拾取顺序返回背包里的物品名
        public ArrayList GetAllInventory()
        {
            ArrayList names = new ArrayList();
            using (SqliteConnection con = Open())
            using (SqliteDataReader reader = Command(con, "SELECT name FROM inventory ORDER BY id").ExecuteReader())
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(0));
                }
            }
            return names;
        }

        public void DeleteAllTableInfo(int level)
        {
            // Both statements share the $0 binding, so one call removes both the level's saved
            // keys and its items.
            Execute("DELETE FROM data WHERE level = $0; DELETE FROM inventory WHERE level = $0", level);
        }

        public void DeleteAll()
        {
            Execute("DELETE FROM data; DELETE FROM inventory");
        }
    }
}
