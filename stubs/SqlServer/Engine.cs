// Stand-in for Microsoft SQL Server used by the dashboard: runs the app's T-SQL on SQLite
// (schema loading, T-SQL -> SQLite rewriting, stored procedures, result column types).
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// A SQL Server column type: K = i(int family, N bytes) x(bit) d(decimal P,S) f(float) t(datetime, N=8 or 4 for smalldatetime) c(char N) v(varchar N)
sealed record T(char K, int N = 0, int P = 0, int S = 0)
{
    public static T Parse(string s)
    {
        if (s == null) return null;
        var m = Regex.Match(s.ToLowerInvariant(), @"^\s*([a-z0-9]+)(?:[_(\s]+(\d+|max)(?:[_,\s]+(\d+))?)?");
        if (!m.Success) return null;
        int a = m.Groups[2].Success ? (m.Groups[2].Value == "max" ? 8000 : Math.Min(8000, int.Parse(m.Groups[2].Value))) : -1;
        int b = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
        return m.Groups[1].Value switch
        {
            "int" or "integer" => new T('i', 4), "smallint" => new T('i', 2), "bigint" => new T('i', 8), "tinyint" => new T('i', 1),
            "bit" => new T('x'),
            "decimal" or "numeric" => new T('d', 0, a < 0 ? 18 : a, b), "money" => new T('d', 0, 19, 4), "smallmoney" => new T('d', 0, 10, 4),
            "float" or "real" or "double" => new T('f'),
            "datetime" or "datetime2" or "date" => new T('t', 8), "smalldatetime" => new T('t', 4),
            "char" or "nchar" => new T('c', a < 0 ? 30 : a),
            "varchar" or "nvarchar" => new T('v', a < 0 ? 30 : a), "text" or "ntext" => new T('v', 8000),
            _ => null
        };
    }
}

// A token of T-SQL: K = w(word) q(quoted name) s(string literal, with quotes) n(number) p(@param) o(operator)
record struct Tk(char K, string S)
{
    public bool Is(string w) => (K == 'w' || K == 'o') && string.Equals(S, w, StringComparison.OrdinalIgnoreCase);
    public override string ToString() => K == 'q' ? "\"" + S.Replace("\"", "\"\"") + "\"" : S;
}

sealed class Result
{
    public List<(string Name, T Type)> Cols;
    public List<object[]> Rows = new();
    public int Cmd; // TDS CurCmd: 0xC1 select, 0xC3 insert, 0xC5 update, 0xC4 delete, 0 none
    public long Count;
    public string Error;
}

sealed class Proc { public string Name; public List<(string Name, object Def)> Params = new(); public List<Tk> Body; }

sealed class Engine
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    readonly SqliteConnection db;
    readonly Dictionary<string, List<(string Col, T Type)>> tables = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, Proc> procs = new(StringComparer.OrdinalIgnoreCase);
    static readonly HashSet<string> Ignored = new(StringComparer.OrdinalIgnoreCase) { "USE", "SET", "PRINT", "GRANT", "IF", "DROP", "BEGIN", "COMMIT", "ROLLBACK", "GO" };
    static readonly HashSet<string> StrFuncs = new(StringComparer.OrdinalIgnoreCase) { "rtrim", "ltrim", "substr", "upper", "lower", "replace", "tsleft", "tsright", "char", "space", "trim" };

    public Engine(string path, bool fresh)
    {
        if (fresh) foreach (var f in new[] { path, path + "-journal", path + "-wal", path + "-shm" }) File.Delete(f);
        db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
        db.Open();
        db.CreateCollation("SQLSRV", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
        db.CreateFunction("getdate", () => Fmt(DateTime.Now));
        db.CreateFunction("tsdate", (object v, long small) => PD(v) is DateTime d ? Fmt(small != 0 ? RoundMin(d) : d) : v);
        db.CreateFunction("datediff", (string u, object a, object b) => PD(a) is DateTime x && PD(b) is DateTime y ? DateDiff(u, x, y) : null);
        db.CreateFunction("dateadd", (string u, long n, object a) => PD(a) is DateTime x ? Fmt(DateAdd(u, (int)n, x)) : null);
        db.CreateFunction("convert", (string t, object v) => Conv(t, v, null));
        db.CreateFunction("convert", (string t, object v, object st) => Conv(t, v, st));
        db.CreateFunction("patindex", (string p, string s) => p == null || s == null ? null : (object)PatIndex(p, s));
        db.CreateFunction("charindex", (string n, string s) => n == null || s == null ? null : (object)(long)(s.IndexOf(n, StringComparison.OrdinalIgnoreCase) + 1));
        db.CreateFunction("len", (object s) => s == null ? null : (object)(long)Str(s).TrimEnd(' ').Length);
        db.CreateFunction("tsleft", (string s, long n) => s?.Substring(0, (int)Math.Min(n, s.Length)));
        db.CreateFunction("tsright", (string s, long n) => s?.Substring(s.Length - (int)Math.Min(n, s.Length)));
        db.CreateFunction("year", (object v) => PD(v)?.Year);
        db.CreateFunction("month", (object v) => PD(v)?.Month);
        db.CreateFunction("day", (object v) => PD(v)?.Day);
        Run("PRAGMA synchronous=OFF");
        Run("CREATE TABLE IF NOT EXISTS sqlsrv_procs (src TEXT)");
        using (var c = db.CreateCommand())
        {
            c.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%' AND name <> 'sqlsrv_procs'";
            using var r = c.ExecuteReader();
            var names = new List<string>();
            while (r.Read()) names.Add(r.GetString(0));
            r.Close();
            names.ForEach(LoadColumns);
            c.CommandText = "SELECT src FROM sqlsrv_procs";
            using var r2 = c.ExecuteReader();
            while (r2.Read()) AddProc(Tokens(r2.GetString(0)));
        }
    }

    void Run(string sql) { using var c = db.CreateCommand(); c.CommandText = sql; c.ExecuteNonQuery(); }

    void LoadColumns(string table)
    {
        using var c = db.CreateCommand();
        c.CommandText = "PRAGMA table_info(\"" + table + "\")";
        using var r = c.ExecuteReader();
        var cols = new List<(string, T)>();
        while (r.Read()) cols.Add((r.GetString(1), T.Parse(r.GetString(2))));
        tables[table] = cols;
    }

    // Loads a T-SQL script (batches separated by lines holding only GO); returns the number of failed statements.
    public int Load(string file)
    {
        int failed = 0, n = 0;
        foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            n++;
            var rs = Batch(batch, new());
            var txt = Regex.Replace(batch.Trim(), @"\s+", " ");
            foreach (var r in rs.Where(r => r.Error != null)) { failed++; Console.Error.WriteLine($"{Path.GetFileName(file)} batch {n}: {r.Error}\n  in: {txt[..Math.Min(200, txt.Length)]}"); }
        }
        return failed;
    }

    // Runs a T-SQL batch; stops at the first failing statement (its Result carries the error).
    public List<Result> Batch(string sql, Dictionary<string, object> prms)
    {
        lock (this)
        {
            var t = Tokens(sql);
            if (t.Count > 2 && (t[0].Is("CREATE") || t[0].Is("ALTER")) && (t[1].Is("PROC") || t[1].Is("PROCEDURE")))
            {
                try { AddProc(t); using var c = db.CreateCommand(); c.CommandText = "INSERT INTO sqlsrv_procs VALUES (@s)"; c.Parameters.AddWithValue("@s", sql.Trim()); c.ExecuteNonQuery(); return new() { new Result() }; }
                catch (Exception e) { return new() { new Result { Error = e.Message } }; }
            }
            return RunAll(Split(t), prms);
        }
    }

    public List<Result> Call(string name, Dictionary<string, object> args)
    {
        lock (this)
        {
            if (!procs.TryGetValue(name.Split('.').Last().Trim('[', ']'), out var p)) return new() { new Result { Error = $"Could not find stored procedure '{name}'." } };
            var prms = new Dictionary<string, object>();
            foreach (var (n, d) in p.Params) prms[n] = args.TryGetValue(n, out var v) ? v : d;
            return RunAll(Split(p.Body), prms);
        }
    }

    List<Result> RunAll(List<List<Tk>> stmts, Dictionary<string, object> prms)
    {
        var rs = new List<Result>();
        foreach (var s in stmts)
        {
            if (s.Count == 0 || Ignored.Contains(s[0].S) || s[0].Is("CREATE") && s.Count > 1 && s[1].Is("DATABASE")) continue;
            Result r;
            try { r = Exec(s, prms); } catch (Exception e) { r = new Result { Error = Regex.Replace(e.Message, @"^SQLite Error \d+: '(.*)'\.$", "$1", RegexOptions.Singleline) }; }
            rs.Add(r);
            if (r.Error != null) break;
        }
        return rs;
    }

    Result Exec(List<Tk> s, Dictionary<string, object> prms)
    {
        string kind = s[0].S.ToUpperInvariant(), table = null;
        var res = new Result { Cmd = kind switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "UPDATE" => 0xC5, "DELETE" => 0xC4, _ => 0 } };
        var t = Rewrite(kind is "CREATE" or "ALTER" ? Clean(s) : s);
        var sql = kind == "CREATE" && s[1].Is("TABLE") ? CreateTable(s, out table) : string.Join(" ", t);
        using var c = db.CreateCommand();
        c.CommandText = sql;
        foreach (var (k, v) in prms) c.Parameters.AddWithValue(k, v ?? DBNull.Value);
        using (var r = c.ExecuteReader())
        {
            if (r.FieldCount > 0)
            {
                var decl = Enumerable.Range(0, r.FieldCount).Select(i => { try { return r.GetDataTypeName(i); } catch { return null; } }).ToArray();
                while (r.Read()) { var row = new object[r.FieldCount]; for (int i = 0; i < row.Length; i++) { var v = r.GetValue(i); row[i] = v is DBNull ? null : v; } res.Rows.Add(row); }
                var inferred = Infer(t);
                res.Cols = new();
                for (int i = 0; i < r.FieldCount; i++)
                {
                    T ty = decl[i] is null or "INTEGER" or "REAL" or "TEXT" or "BLOB" ? null : T.Parse(decl[i]);
                    ty ??= inferred != null && i < inferred.Count ? inferred[i] : null;
                    ty ??= FromValues(res.Rows, i);
                    long max = ty.N == 1 ? 255 : ty.N == 2 ? short.MaxValue : int.MaxValue, min = ty.N == 1 ? 0 : -max - 1;
                    if (ty.K == 'i' && ty.N < 8 && res.Rows.Any(x => Cv(x[i], ty) is long l && (l > max || l < min))) ty = new T('i', 8);
                    var name = r.GetName(i);
                    res.Cols.Add((Regex.IsMatch(name, @"^[\w#$]+$") ? name : "", ty)); // SQL Server leaves expression columns unnamed
                }
                for (int j = 0; j < res.Rows.Count; j++) for (int i = 0; i < res.Cols.Count; i++) res.Rows[j][i] = Cv(res.Rows[j][i], res.Cols[i].Type);
            }
            res.Count = res.Cmd == 0xC1 ? res.Rows.Count : Math.Max(0, r.RecordsAffected);
        }
        if (table != null) AfterCreate(table);
        return res;
    }

    static T FromValues(List<object[]> rows, int i)
    {
        var v = rows.Select(r => r[i]).FirstOrDefault(x => x != null);
        return v switch { long => new T('i', 4), double => new T('f'), null => new T('i', 4), _ => new T('v', 8000) };
    }

    // Converts a SQLite value to the .NET value of a SQL Server type (null when it has none).
    public static object Cv(object v, T t)
    {
        if (v == null || v is DBNull) return null;
        try
        {
            return t.K switch
            {
                'i' or 'x' => v is string s ? (long)decimal.Parse(s.Trim(), NumberStyles.Float, Inv) : v is double d ? (long)Math.Truncate(d) : Convert.ToInt64(v, Inv),
                'f' => Convert.ToDouble(v, Inv),
                'd' => Math.Round(v is double d ? (decimal)d : v is string s ? decimal.Parse(s.Trim(), NumberStyles.Float, Inv) : Convert.ToDecimal(v, Inv), t.S, MidpointRounding.AwayFromZero),
                't' => PD(v),
                _ => Str(v),
            };
        }
        catch { return null; }
    }

    static string Str(object v) => v is double d ? d.ToString("R", Inv) : Convert.ToString(v, Inv);

    // ---- tokenizer, statement splitter, T-SQL -> SQLite rewriting ----

    public static List<Tk> Tokens(string s)
    {
        var t = new List<Tk>();
        for (int i = 0; i < s.Length;)
        {
            char c = s[i];
            int j = i + 1;
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && j < s.Length && s[j] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
            if (c == '/' && j < s.Length && s[j] == '*') { int e = s.IndexOf("*/", j + 1); i = e < 0 ? s.Length : e + 2; continue; }
            if ((c == 'N' || c == 'n') && j < s.Length && s[j] == '\'') { i++; continue; }
            if (c == '\'')
            {
                while (j < s.Length && (s[j] != '\'' || j + 1 < s.Length && s[j + 1] == '\'')) j += s[j] == '\'' ? 2 : 1;
                t.Add(new Tk('s', s.Substring(i, Math.Min(j + 1, s.Length) - i))); i = j + 1; continue;
            }
            if (c == '[' || c == '"')
            {
                int e = s.IndexOf(c == '[' ? ']' : '"', j); if (e < 0) e = s.Length;
                t.Add(new Tk('q', s.Substring(j, e - j))); i = e + 1; continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
            {
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#' || s[j] == '$' || s[j] == '@')) j++;
                var w = s.Substring(i, j - i);
                t.Add(c == '@' ? new Tk('p', w.ToLowerInvariant()) : new Tk('w', w)); i = j; continue;
            }
            if (char.IsDigit(c) || c == '.' && j < s.Length && char.IsDigit(s[j]))
            {
                while (j < s.Length && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                t.Add(new Tk('n', s.Substring(i, j - i))); i = j; continue;
            }
            var two = j < s.Length ? s.Substring(i, 2) : "";
            if (two is "<>" or "<=" or ">=" or "!=" or "||" or "!<" or "!>") { t.Add(new Tk('o', two)); i += 2; continue; }
            t.Add(new Tk('o', c.ToString())); i++;
        }
        // drop the schema prefix dbo.
        for (int i = t.Count - 2; i >= 0; i--) if ((t[i].K == 'w' || t[i].K == 'q') && t[i].S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[i + 1].S == ".") t.RemoveRange(i, 2);
        return t;
    }

    static readonly HashSet<string> Starters = new(StringComparer.OrdinalIgnoreCase) { "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "EXEC", "EXECUTE", "TRUNCATE", "DECLARE", "PRINT", "USE", "IF", "GRANT", "BEGIN", "COMMIT", "ROLLBACK" };

    // Splits a batch into statements: at ';' and where a new statement keyword starts at paren depth 0.
    static List<List<Tk>> Split(List<Tk> t)
    {
        var all = new List<List<Tk>>(); var cur = new List<Tk>(); int d = 0;
        foreach (var k in t)
        {
            if (k.S == "(") d++; else if (k.S == ")") d--;
            if (d == 0 && k.S == ";" && k.K == 'o') { if (cur.Count > 0) all.Add(cur); cur = new(); continue; }
            if (d == 0 && k.K == 'w' && cur.Count > 0)
            {
                string kind = cur[0].S.ToUpperInvariant(), prev = cur[^1].S.ToUpperInvariant();
                bool split = Starters.Contains(k.S) && !(k.Is("UPDATE") && prev == "ON" || k.Is("DELETE") && prev == "ON")
                    || k.Is("SET") && kind != "UPDATE"
                    || k.Is("SELECT") && kind is "SELECT" or "UPDATE" or "DELETE" or "SET" && prev is not ("UNION" or "ALL" or "EXCEPT" or "INTERSECT");
                if (split) { all.Add(cur); cur = new(); }
            }
            cur.Add(k);
        }
        if (cur.Count > 0) all.Add(cur);
        return all;
    }

    static int Match(List<Tk> t, int open)
    {
        for (int d = 0, i = open; i < t.Count; i++) { if (t[i].S == "(" && t[i].K == 'o') d++; else if (t[i].S == ")" && t[i].K == 'o' && --d == 0) return i; }
        return t.Count - 1;
    }

    static bool Call(List<Tk> t, int i) => t[i].K == 'w' && i + 1 < t.Count && t[i + 1].S == "(" && t[i + 1].K == 'o';

    // The general T-SQL -> SQLite rewrites on one statement.
    List<Tk> Rewrite(List<Tk> src)
    {
        var t = new List<Tk>(src);
        var tabs = Tables(t);
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Is("TOP") && i > 0 && (t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT")))
            {
                int e = t[i + 1].S == "(" ? Match(t, i + 1) : i + 1;
                var lim = t.GetRange(i + 1, e - i); t.RemoveRange(i, e - i + 1);
                int d = 0, j = i;
                for (; j < t.Count; j++) { if (t[j].S == "(") d++; else if (t[j].S == ")" && d-- == 0) break; }
                t.InsertRange(j, new[] { new Tk('w', "LIMIT") }.Concat(lim));
                i--; continue;
            }
            if (!Call(t, i)) continue;
            switch (t[i].S.ToLowerInvariant())
            {
                case "datediff" or "dateadd" or "datepart" when t[i + 2].K == 'w':
                    t[i + 2] = new Tk('s', "'" + t[i + 2].S + "'"); break;
                case "convert" or "try_convert" when t[i + 2].K == 'w':
                    {
                        int j = i + 3; if (t[j].S == "(") j = Match(t, j) + 1;
                        var ty = string.Concat(t.GetRange(i + 2, j - i - 2).Select(x => x.S)).ToLowerInvariant();
                        t.RemoveRange(i + 2, j - i - 2); t.Insert(i + 2, new Tk('s', "'" + ty + "'")); t[i] = new Tk('w', "convert"); break;
                    }
                case "cast":
                    {
                        int m = Match(t, i + 1), a = m, d = 0;
                        for (int j = i + 2; j < m; j++) { if (t[j].S == "(") d++; else if (t[j].S == ")") d--; else if (d == 0 && t[j].Is("AS")) { a = j; break; } }
                        if (a == m) break;
                        var ty = string.Concat(t.GetRange(a + 1, m - a - 1).Select(x => x.S)).ToLowerInvariant();
                        t.RemoveRange(a, m - a); t.InsertRange(i + 2, new[] { new Tk('s', "'" + ty + "'"), new Tk('o', ",") }); t[i] = new Tk('w', "convert"); break;
                    }
                case "isnull": t[i] = new Tk('w', "ifnull"); break;
                case "substring": t[i] = new Tk('w', "substr"); break;
                case "left": t[i] = new Tk('w', "tsleft"); break;
                case "right": t[i] = new Tk('w', "tsright"); break;
                case "getutcdate" or "sysdatetime" or "current_timestamp": t[i] = new Tk('w', "getdate"); break;
            }
        }
        for (int i = 1; i + 1 < t.Count; i++) if (t[i].S == "+" && t[i].K == 'o' && (IsStrLeft(t, i - 1, tabs) || IsStrRight(t, i + 1, tabs))) t[i] = new Tk('o', "||");
        return t;
    }

    bool IsStrLeft(List<Tk> t, int j, List<string> tabs)
    {
        if (t[j].K == 's') return true;
        if (t[j].K is 'w' or 'q') return Col(t[j].S, tabs, null)?.K is 'c' or 'v';
        if (t[j].S != ")") return false;
        for (int d = 0, k = j; k > 0; k--)
        {
            if (t[k].S == ")") d++; else if (t[k].S == "(" && --d == 0) return StrCall(t, k - 1);
        }
        return false;
    }

    bool IsStrRight(List<Tk> t, int j, List<string> tabs)
    {
        if (t[j].K == 's') return true;
        if (Call(t, j)) return StrCall(t, j);
        if (j + 2 < t.Count && t[j + 1].S == ".") j += 2;
        return t[j].K is 'w' or 'q' && Col(t[j].S, tabs, null)?.K is 'c' or 'v';
    }

    static bool StrCall(List<Tk> t, int f) => f >= 0 && t[f].K == 'w' && (StrFuncs.Contains(t[f].S) || t[f].Is("convert") && T.Parse(t[f + 2].S.Trim('\''))?.K is 'c' or 'v');

    List<string> Tables(List<Tk> t) => t.Where(x => (x.K is 'w' or 'q') && tables.ContainsKey(x.S)).Select(x => x.S).Distinct(StringComparer.OrdinalIgnoreCase).ToList();

    T Col(string name, List<string> tabs, Dictionary<string, T> alias)
    {
        foreach (var tb in tabs) foreach (var (c, ty) in tables[tb]) if (c.Equals(name, StringComparison.OrdinalIgnoreCase)) return ty;
        if (alias != null && alias.TryGetValue(name, out var a)) return a;
        foreach (var cols in tables.Values) foreach (var (c, ty) in cols) if (c.Equals(name, StringComparison.OrdinalIgnoreCase)) return ty;
        return null;
    }

    // ---- result column types of expressions ----

    List<T> Infer(List<Tk> t)
    {
        var tabs = Tables(t);
        var alias = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
        List<T> first = null;
        for (int i = t.Count - 1; i >= 0; i--)
        {
            if (!t[i].Is("SELECT")) continue;
            var items = new List<List<Tk>>(); var cur = new List<Tk>(); int d = 0;
            for (int j = i + 1; j < t.Count; j++)
            {
                var k = t[j];
                if (k.S == "(") d++;
                else if (k.S == ")" && d-- == 0) break;
                if (d == 0 && k.K == 'w' && (k.Is("FROM") || k.Is("WHERE") || k.Is("GROUP") || k.Is("ORDER") || k.Is("UNION") || k.Is("LIMIT") || k.Is("HAVING"))) break;
                if (d == 0 && k.S == ",") { items.Add(cur); cur = new(); continue; }
                if (cur.Count == 0 && (k.Is("DISTINCT") || k.Is("ALL"))) continue;
                cur.Add(k);
            }
            items.Add(cur);
            if (items.Any(x => x.Count > 0 && x[^1].S == "*")) { first = null; continue; }
            first = new();
            foreach (var it in items)
            {
                var e = it; string name = null;
                if (e.Count >= 3 && e[^2].Is("AS")) { name = e[^1].S; e = e.GetRange(0, e.Count - 2); }
                else if (e.Count >= 2 && (e[^1].K is 'w' or 'q') && (e[^2].K is 'w' or 'q' or 's' or 'n' or 'p' || e[^2].S == ")")) { name = e[^1].S; e = e.GetRange(0, e.Count - 1); }
                var ty = Inf(e, tabs, alias);
                first.Add(ty);
                if (name != null && ty != null) alias[name] = ty;
            }
        }
        return first;
    }

    T Inf(List<Tk> e, List<string> tabs, Dictionary<string, T> alias)
    {
        while (e.Count > 2 && e[0].S == "(" && Match(e, 0) == e.Count - 1) e = e.GetRange(1, e.Count - 2);
        if (e.Count == 0) return null;
        if (e.Any(x => x.S == "||")) return new T('v', 8000);
        // split at arithmetic operators of depth 0
        var ops = new List<List<Tk>>(); var cur = new List<Tk>(); int d = 0;
        foreach (var k in e)
        {
            if (k.S == "(") d++; else if (k.S == ")") d--;
            if (d == 0 && k.K == 'o' && k.S is "+" or "-" or "*" or "/" or "%") { if (cur.Count > 0) ops.Add(cur); cur = new(); continue; }
            cur.Add(k);
        }
        if (cur.Count > 0) ops.Add(cur);
        if (ops.Count > 1 || ops.Count == 1 && ops[0].Count != e.Count)
        {
            var ts = ops.Select(o => Inf(o, tabs, alias)).ToList();
            if (ts.Any(x => x == null)) return null;
            if (ts.Any(x => x.K == 'd')) return new T('d', 0, 38, ts.Max(x => x.K == 'd' ? x.S : 0));
            if (ts.Any(x => x.K == 'f')) return new T('f');
            if (ts.Any(x => x.K is 'c' or 'v')) return new T('v', 8000);
            return ts.Any(x => x.K == 'i' && x.N == 8) ? new T('i', 8) : new T('i', 4);
        }
        if (e.Count == 1)
            return e[0].K switch
            {
                's' => new T('v', Math.Max(1, e[0].S.Length - 2)),
                'n' => e[0].S.Contains('.') ? new T('d', 0, 38, e[0].S.Length - e[0].S.IndexOf('.') - 1) : new T('i', 4),
                'w' or 'q' => Col(e[0].S, tabs, alias),
                _ => null
            };
        if (e.Count == 3 && e[1].S == ".") return Col(e[2].S, tabs, alias);
        if (!Call(e, 0) || Match(e, 1) != e.Count - 1) return null;
        var args = e.GetRange(2, e.Count - 3);
        int c = 0; d = 0;
        for (; c < args.Count; c++) { if (args[c].S == "(") d++; else if (args[c].S == ")") d--; else if (d == 0 && args[c].S == ",") break; }
        var a0 = args.GetRange(0, c);
        switch (e[0].S.ToLowerInvariant())
        {
            case "count" or "datediff" or "len" or "patindex" or "charindex" or "year" or "month" or "day" or "datepart": return new T('i', 4);
            case "sum" or "avg":
                var s = Inf(a0, tabs, alias);
                return s == null ? null : s.K == 'd' ? new T('d', 0, 38, s.S) : s.K == 'i' ? new T('i', s.N == 8 ? 8 : 4) : s.K == 'x' ? new T('i', 4) : s;
            case "min" or "max" or "abs" or "round" or "ifnull" or "coalesce" or "floor" or "ceiling": return Inf(a0, tabs, alias);
            case "getdate" or "dateadd": return new T('t', 8);
            case "convert": return T.Parse(args[0].S.Trim('\''));
            default: return StrFuncs.Contains(e[0].S) ? new T('v', 8000) : null;
        }
    }

    // ---- CREATE TABLE and CREATE PROCEDURE ----

    string CreateTable(List<Tk> t, out string name)
    {
        name = t[2].S;
        int open = 3, close = Match(t, open);
        var defs = new List<List<Tk>>(); var cur = new List<Tk>(); int d = 0;
        for (int i = open + 1; i < close; i++)
        {
            if (t[i].S == "(") d++; else if (t[i].S == ")") d--;
            if (d == 0 && t[i].S == ",") { defs.Add(cur); cur = new(); } else cur.Add(t[i]);
        }
        defs.Add(cur);
        bool ident = defs.Any(x => x.Any(k => k.Is("IDENTITY")));
        var parts = new List<string>();
        foreach (var def0 in defs)
        {
            var def = Clean(def0);
            if (def.Count == 0 || def[0].Is("INDEX")) continue;
            bool isCol = !(def[0].Is("CONSTRAINT") || def[0].Is("PRIMARY") || def[0].Is("UNIQUE") || def[0].Is("FOREIGN") || def[0].Is("CHECK"));
            string head = "";
            int k = 0;
            if (isCol)
            {
                int e = def.Count > 2 && def[2].S == "(" ? Match(def, 2) + 1 : 2;
                var ty = string.Join("_", def.GetRange(1, e - 1).Where(x => x.K != 'o').Select(x => x.S.ToLowerInvariant()));
                bool id = def.Any(x => x.Is("IDENTITY"));
                if (id) def = def.Where(x => !x.Is("PRIMARY") && !x.Is("KEY")).ToList();
                head = new Tk('q', def[0].S) + " " + (id ? "INTEGER PRIMARY KEY AUTOINCREMENT" : ty + (T.Parse(ty)?.K is 'c' or 'v' ? " COLLATE SQLSRV" : ""));
                k = e;
                def = def.Where(x => !x.Is("IDENTITY")).ToList();
                if (id) k = Math.Min(k, def.Count);
            }
            var rest = def.GetRange(k, def.Count - k);
            for (int i = 0; i < rest.Count; i++)
            {
                if (rest[i].Is("IDENTITY") && i + 1 < rest.Count && rest[i + 1].S == "(") { rest.RemoveRange(i, Match(rest, i + 1) - i + 1); i--; }
                else if (ident && rest[i].Is("PRIMARY") && i + 1 < rest.Count && rest[i + 1].Is("KEY")) { rest[i] = new Tk('w', "UNIQUE"); rest.RemoveAt(i + 1); }
            }
            parts.Add((head + " " + string.Join(" ", Rewrite(rest))).Trim());
        }
        return $"CREATE TABLE {new Tk('q', name)} ({string.Join(", ", parts)})";
    }

    // Drops SQL Server storage options that SQLite has no use for.
    static List<Tk> Clean(List<Tk> def)
    {
        var r = new List<Tk>();
        for (int i = 0; i < def.Count; i++)
        {
            var k = def[i];
            if (k.Is("CLUSTERED") || k.Is("NONCLUSTERED") || k.Is("ROWGUIDCOL")) continue;
            if (k.Is("COLLATE") || k.Is("ON") && i + 1 < def.Count && def[i + 1].S.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
            if (k.Is("WITH") && i + 1 < def.Count && def[i + 1].S == "(") { i = Match(def, i + 1); continue; }
            if (k.Is("IDENTITY") && i + 1 < def.Count && def[i + 1].S == "(") { r.Add(k); i = Match(def, i + 1); continue; }
            r.Add(k);
        }
        return r;
    }

    void AfterCreate(string table)
    {
        LoadColumns(table);
        var dt = tables[table].Where(c => c.Type?.K == 't').ToList();
        if (dt.Count == 0) return;
        string q(string s) => new Tk('q', s).ToString();
        var set = string.Join(", ", dt.Select(c => $"{q(c.Col)} = tsdate({q(c.Col)}, {(c.Type.N == 4 ? 1 : 0)})"));
        var upd = $"BEGIN UPDATE {q(table)} SET {set} WHERE rowid = NEW.rowid; END";
        Run($"CREATE TRIGGER {q(table + "_dti")} AFTER INSERT ON {q(table)} {upd}");
        Run($"CREATE TRIGGER {q(table + "_dtu")} AFTER UPDATE OF {string.Join(", ", dt.Select(c => q(c.Col)))} ON {q(table)} {upd}");
    }

    void AddProc(List<Tk> t)
    {
        var p = new Proc { Name = t[2].S };
        int i = 3;
        if (t[i].S == "(") i++;
        while (i < t.Count && t[i].K == 'p')
        {
            string n = t[i].S; object def = null;
            for (i++; i < t.Count && !t[i].Is("AS") && t[i].S != "," && t[i].S != ")"; i++)
            {
                if (t[i].S == "(") i = Match(t, i);
                else if (t[i].S == "=") { var v = t[++i]; def = v.K == 's' ? v.S[1..^1].Replace("''", "'") : v.K == 'n' ? double.Parse(v.S, Inv) : null; }
            }
            p.Params.Add((n, def));
            if (i < t.Count && t[i].S == ",") i++;
        }
        while (i < t.Count && !t[i].Is("AS")) i++;
        var body = t.GetRange(i + 1, t.Count - i - 1);
        if (body.Count > 1 && body[0].Is("BEGIN") && body[^1].Is("END")) body = body.GetRange(1, body.Count - 2);
        p.Body = body;
        procs[p.Name] = p;
    }

    // ---- SQL Server functions on SQLite values ----

    public static string Fmt(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
    public static DateTime RoundMin(DateTime d) => new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0).AddMinutes(d.Second >= 30 ? 1 : 0);
    static readonly string[] DateForms = { "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" };

    public static DateTime? PD(object v)
    {
        if (v == null || v is DBNull) return null;
        if (v is DateTime dt) return dt;
        var s = Str(v).Trim();
        if (DateTime.TryParseExact(s, DateForms, Inv, DateTimeStyles.None, out var d) || DateTime.TryParse(s, Inv, DateTimeStyles.None, out d)) return d;
        return null;
    }

    static object DateDiff(string u, DateTime a, DateTime b) => (long)(u.ToLowerInvariant() switch
    {
        "year" or "yy" or "yyyy" => b.Year - a.Year,
        "month" or "mm" or "m" => (b.Year - a.Year) * 12 + b.Month - a.Month,
        "week" or "wk" or "ww" => (b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).Days / 7,
        "hour" or "hh" => Math.Floor((b - a.Date).TotalHours) - Math.Floor((a - a.Date).TotalHours),
        "minute" or "mi" or "n" => Math.Floor((b - a.Date).TotalMinutes) - Math.Floor((a - a.Date).TotalMinutes),
        "second" or "ss" or "s" => Math.Floor((b - a.Date).TotalSeconds) - Math.Floor((a - a.Date).TotalSeconds),
        _ => (b.Date - a.Date).Days,
    });

    static DateTime DateAdd(string u, int n, DateTime a) => u.ToLowerInvariant() switch
    {
        "year" or "yy" or "yyyy" => a.AddYears(n),
        "month" or "mm" or "m" => a.AddMonths(n),
        "week" or "wk" or "ww" => a.AddDays(7 * n),
        "hour" or "hh" => a.AddHours(n),
        "minute" or "mi" or "n" => a.AddMinutes(n),
        "second" or "ss" or "s" => a.AddSeconds(n),
        _ => a.AddDays(n),
    };

    static object Conv(string type, object v, object style)
    {
        var t = T.Parse(type);
        if (v == null || t == null) return v;
        if (t.K is 'c' or 'v')
        {
            var d = v is string str && Regex.IsMatch(str, @"^\d{4}-\d\d-\d\d") ? PD(v) : null;
            var s = d is DateTime x ? x.ToString(Convert.ToInt32(style ?? 0L) switch
            {
                112 => "yyyyMMdd", 101 => "MM/dd/yyyy", 103 => "dd/MM/yyyy", 111 => "yyyy/MM/dd", 102 => "yyyy.MM.dd", 23 => "yyyy-MM-dd",
                108 => "HH:mm:ss", 120 => "yyyy-MM-dd HH:mm:ss", 121 or 126 => "yyyy-MM-dd HH:mm:ss.fff", _ => "MMM d yyyy h:mmtt"
            }, Inv) : Str(v);
            return s.Length > t.N ? s[..t.N] : s;
        }
        if (t.K == 't') return PD(v) is DateTime dt ? Fmt(t.N == 4 ? RoundMin(dt) : dt) : null;
        var r = Cv(v, t);
        return r is decimal m ? (double)m : r;
    }

    static long PatIndex(string p, string s)
    {
        bool a = !p.StartsWith('%'), z = !p.EndsWith('%');
        var rx = new StringBuilder(a ? "^" : "");
        foreach (Match m in Regex.Matches(p.Trim('%'), @"\[[^\]]*\]|%|_|."))
            rx.Append(m.Value switch { "%" => ".*?", "_" => ".", var c when c.Length > 1 => "[" + c[1..^1].Replace("\\", "\\\\") + "]", var c => Regex.Escape(c) });
        var r = Regex.Match(s, rx + (z ? "$" : ""), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        return r.Success ? r.Index + 1 : 0;
    }
}
