// Stand-in for Microsoft SQL Server used by the dashboard: runs on SQLite the T-SQL that the site, db/schema.sql,
// db/seed.sql and the tests send, and gives each result column its SQL Server type. That T-SQL is CREATE TABLE,
// CREATE PROCEDURE, SELECT (with TOP and UNION ALL), INSERT, UPDATE and DELETE; the functions getdate,
// datediff(day, ...), convert(datetime | varchar(n), value[, 112]), patindex and substring; + joining strings.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// The SQL Server column types the schema declares, and float for a value whose type is not known.
enum Kind { Int, Bit, Decimal, Float, DateTime, Char, VarChar }

// Size is the byte size of an int (4, or 2 for smallint) or of a datetime (8, or 4 for smalldatetime), or the
// length of a char or varchar; Precision and Scale are a decimal's.
sealed record SqlType(Kind Kind, int Size = 0, int Precision = 0, int Scale = 0)
{
    public bool IsText => Kind is Kind.Char or Kind.VarChar;

    // int, smallint, bit, decimal(p,s), datetime, smalldatetime, char(n), varchar(n), also as this engine declares
    // them to SQLite (integer for an IDENTITY column, decimal_18_2, char_8).
    public static SqlType Parse(string declared)
    {
        if (declared == null) return null;
        var m = Regex.Match(declared.ToLowerInvariant(), @"^\s*([a-z]+)(?:[_(\s]+(\d+)(?:[_,\s]+(\d+))?)?");
        int length = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0, scale = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
        return m.Groups[1].Value switch
        {
            "int" or "integer" => new SqlType(Kind.Int, 4), "smallint" => new SqlType(Kind.Int, 2),
            "bit" => new SqlType(Kind.Bit),
            "decimal" => new SqlType(Kind.Decimal, 0, length, scale),
            "datetime" => new SqlType(Kind.DateTime, 8), "smalldatetime" => new SqlType(Kind.DateTime, 4),
            "char" => new SqlType(Kind.Char, length), "varchar" => new SqlType(Kind.VarChar, length),
            _ => null
        };
    }
}

// Quoted is a [name]; String keeps its quotes.
enum TokenKind { Word, Quoted, String, Number, Parameter, Operator }

readonly record struct Token(TokenKind Kind, string Text)
{
    public bool Is(string word) => Kind is TokenKind.Word or TokenKind.Operator && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public bool IsName => Kind is TokenKind.Word or TokenKind.Quoted;
    public override string ToString() => Kind == TokenKind.Quoted ? "\"" + Text + "\"" : Text;
}

sealed class Result
{
    public List<(string Name, SqlType Type)> Columns;
    public List<object[]> Rows = new();
    public int Command; // TDS CurCmd: 0xC1 select, 0xC3 insert, 0xC5 update, 0xC4 delete, 0 none
    public long Count;
    public string Error;
}

sealed class Procedure { public List<string> Parameters = new(); public List<Token> Body; }

sealed class Engine
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    readonly SqliteConnection db;
    readonly Dictionary<string, List<(string Column, SqlType Type)>> tables = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, Procedure> procedures = new(StringComparer.OrdinalIgnoreCase);
    static readonly HashSet<string> TextFunctions = new(StringComparer.OrdinalIgnoreCase) { "rtrim", "substr" };
    static readonly HashSet<string> StatementStarts = new(StringComparer.OrdinalIgnoreCase) { "INSERT", "UPDATE", "DELETE", "CREATE" };

    // Opens the database file fresh.
    public Engine(string path)
    {
        foreach (var file in new[] { path, path + "-journal" }) File.Delete(file);
        db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
        db.Open();
        // char and varchar compare as in SQL Server's default collation: case-insensitive, trailing spaces ignored.
        db.CreateCollation("SQLSRV", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
        // getdate keeps the clock's milliseconds exactly here, whereas SQL Server's datetime
        // rounds them to steps of .000, .003 or .007 seconds.
        db.CreateFunction("getdate", () => FormatDate(DateTime.Now));
        db.CreateFunction("tsdate", (object value, long small) => ParseDate(value) is DateTime d ? FormatDate(small != 0 ? RoundToMinute(d) : d) : value);
        // day is the one unit sent.
        db.CreateFunction("datediff", (string unit, object from, object to) => ParseDate(from) is DateTime a && ParseDate(to) is DateTime b ? (object)(long)(b.Date - a.Date).Days : null);
        db.CreateFunction("convert", (string type, object value) => ConvertValue(type, value, null));
        db.CreateFunction("convert", (string type, object value, object style) => ConvertValue(type, value, style));
        db.CreateFunction("patindex", (string pattern, string text) => pattern == null || text == null ? null : (object)PatIndex(pattern, text));
        Run("PRAGMA synchronous=OFF");
    }

    void Run(string sql) { using var c = db.CreateCommand(); c.CommandText = sql; c.ExecuteNonQuery(); }

    void LoadColumns(string table)
    {
        using var c = db.CreateCommand();
        c.CommandText = "PRAGMA table_info(\"" + table + "\")";
        using var r = c.ExecuteReader();
        var columns = new List<(string, SqlType)>();
        while (r.Read()) columns.Add((r.GetString(1), SqlType.Parse(r.GetString(2))));
        tables[table] = columns;
    }

    // Loads a T-SQL script (batches separated by lines holding only GO); returns the number of failed statements.
    public int Load(string file)
    {
        int failed = 0, n = 0;
        foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            n++;
            var text = Regex.Replace(batch.Trim(), @"\s+", " ");
            foreach (var r in Batch(batch, new()).Where(r => r.Error != null))
            {
                failed++;
                Console.Error.WriteLine($"{Path.GetFileName(file)} batch {n}: {r.Error}\n  in: {text[..Math.Min(200, text.Length)]}");
            }
        }
        return failed;
    }

    // Runs a T-SQL batch; stops at the first failing statement (its Result carries the error).
    public List<Result> Batch(string sql, Dictionary<string, object> parameters)
    {
        lock (this)
        {
            var tokens = Tokens(sql);
            if (tokens.Count > 2 && tokens[0].Is("CREATE") && tokens[1].Is("PROCEDURE"))
            {
                AddProcedure(tokens);
                return new() { new Result() };
            }
            return RunAll(Split(tokens), parameters);
        }
    }

    public List<Result> Call(string name, Dictionary<string, object> arguments)
    {
        lock (this)
        {
            if (!procedures.TryGetValue(name, out var procedure)) return new() { new Result { Error = $"Could not find stored procedure '{name}'." } };
            // A parameter the caller leaves out is passed as NULL, where SQL Server fails the call
            // for a parameter that has no default; declared defaults are not read here.
            var parameters = procedure.Parameters.ToDictionary(p => p, p => arguments.TryGetValue(p, out var v) ? v : null);
            return RunAll(Split(procedure.Body), parameters);
        }
    }

    List<Result> RunAll(List<List<Token>> statements, Dictionary<string, object> parameters)
    {
        var results = new List<Result>();
        foreach (var statement in statements)
        {
            Result r;
            try { r = Exec(statement, parameters); }
            catch (Exception e) { r = new Result { Error = Regex.Replace(e.Message, @"^SQLite Error \d+: '(.*)'\.$", "$1", RegexOptions.Singleline) }; }
            results.Add(r);
            if (r.Error != null) break;
        }
        return results;
    }

    Result Exec(List<Token> statement, Dictionary<string, object> parameters)
    {
        string kind = statement[0].Text.ToUpperInvariant(), table = null;
        var result = new Result { Command = kind switch { "SELECT" => 0xC1, "INSERT" => 0xC3, "UPDATE" => 0xC5, "DELETE" => 0xC4, _ => 0 } };
        var tokens = kind == "CREATE" ? statement : Rewrite(statement);
        using var c = db.CreateCommand();
        c.CommandText = kind == "CREATE" ? CreateTable(statement, out table) : string.Join(" ", tokens);
        foreach (var (name, value) in parameters) c.Parameters.AddWithValue(name, value ?? DBNull.Value);
        using (var r = c.ExecuteReader())
        {
            if (r.FieldCount > 0)
            {
                var declared = Enumerable.Range(0, r.FieldCount).Select(i => { try { return r.GetDataTypeName(i); } catch { return null; } }).ToArray();
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                    result.Rows.Add(row);
                }
                var inferred = ColumnTypes(tokens);
                result.Columns = new();
                for (int i = 0; i < r.FieldCount; i++)
                {
                    // SQLite's own affinities are no SQL Server type; the expression's type is worked out instead.
                    var type = declared[i] is null or "INTEGER" or "REAL" or "TEXT" or "BLOB" ? null : SqlType.Parse(declared[i]);
                    type ??= inferred != null && i < inferred.Count ? inferred[i] : null;
                    type ??= TypeOfValues(result.Rows, i);
                    var name = r.GetName(i);
                    result.Columns.Add((Regex.IsMatch(name, @"^\w+$") ? name : "", type)); // SQL Server leaves expression columns unnamed
                }
                foreach (var row in result.Rows) for (int i = 0; i < row.Length; i++) row[i] = ToClrValue(row[i], result.Columns[i].Type);
            }
            result.Count = result.Command == 0xC1 ? result.Rows.Count : Math.Max(0, r.RecordsAffected);
        }
        if (table != null) AfterCreate(table);
        return result;
    }

    static SqlType TypeOfValues(List<object[]> rows, int i) => rows.Select(r => r[i]).FirstOrDefault(v => v != null) switch
    {
        long or null => new SqlType(Kind.Int, 4),
        double => new SqlType(Kind.Float),
        _ => new SqlType(Kind.VarChar, 8000)
    };

    // Converts a SQLite value to the .NET value of a SQL Server type (null when it has none).
    public static object ToClrValue(object value, SqlType type)
    {
        if (value == null) return null;
        try
        {
            return type.Kind switch
            {
                Kind.Int or Kind.Bit => value is string s ? (long)decimal.Parse(s.Trim(), NumberStyles.Float, Invariant) : value is double d ? (long)Math.Truncate(d) : Convert.ToInt64(value, Invariant),
                Kind.Float => Convert.ToDouble(value, Invariant),
                Kind.Decimal => Math.Round(value is double d ? (decimal)d : value is string s ? decimal.Parse(s.Trim(), NumberStyles.Float, Invariant) : Convert.ToDecimal(value, Invariant), type.Scale, MidpointRounding.AwayFromZero),
                Kind.DateTime => ParseDate(value),
                _ => ToText(value),
            };
        }
        catch { return null; }
    }

    static string ToText(object value) => value is double d ? d.ToString("R", Invariant) : Convert.ToString(value, Invariant);

    // ---- tokenizer, statement splitter, T-SQL -> SQLite rewriting ----

    public static List<Token> Tokens(string s)
    {
        var tokens = new List<Token>();
        for (int i = 0; i < s.Length;)
        {
            char c = s[i];
            int j = i + 1;
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && j < s.Length && s[j] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
            if (c == '\'')
            {
                while (j < s.Length && (s[j] != '\'' || j + 1 < s.Length && s[j + 1] == '\'')) j += s[j] == '\'' ? 2 : 1;
                tokens.Add(new Token(TokenKind.String, s.Substring(i, Math.Min(j + 1, s.Length) - i))); i = j + 1; continue;
            }
            if (c == '[')
            {
                int end = s.IndexOf(']', j); if (end < 0) end = s.Length;
                tokens.Add(new Token(TokenKind.Quoted, s.Substring(j, end - j))); i = end + 1; continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '@')
            {
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_')) j++;
                var word = s.Substring(i, j - i);
                tokens.Add(c == '@' ? new Token(TokenKind.Parameter, word.ToLowerInvariant()) : new Token(TokenKind.Word, word)); i = j; continue;
            }
            if (char.IsDigit(c))
            {
                while (j < s.Length && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                tokens.Add(new Token(TokenKind.Number, s.Substring(i, j - i))); i = j; continue;
            }
            var two = j < s.Length ? s.Substring(i, 2) : "";
            if (two is "<>" or "<=" or ">=") { tokens.Add(new Token(TokenKind.Operator, two)); i += 2; continue; }
            tokens.Add(new Token(TokenKind.Operator, c.ToString())); i++;
        }
        return tokens;
    }

    // Splits a batch into statements where INSERT, UPDATE, DELETE or CREATE starts outside parentheses.
    static List<List<Token>> Split(List<Token> tokens)
    {
        var all = new List<List<Token>>(); var current = new List<Token>(); int depth = 0;
        foreach (var t in tokens)
        {
            if (t.Text == "(") depth++; else if (t.Text == ")") depth--;
            if (depth == 0 && t.Kind == TokenKind.Word && StatementStarts.Contains(t.Text) && current.Count > 0) { all.Add(current); current = new(); }
            current.Add(t);
        }
        if (current.Count > 0) all.Add(current);
        return all;
    }

    static int ClosingParen(List<Token> t, int open)
    {
        for (int depth = 0, i = open; i < t.Count; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")") && --depth == 0) return i;
        }
        return t.Count - 1;
    }

    static bool IsCall(List<Token> t, int i) => t[i].Kind == TokenKind.Word && i + 1 < t.Count && t[i + 1].Is("(");

    // The T-SQL -> SQLite rewrites on one statement.
    List<Token> Rewrite(List<Token> source)
    {
        var t = new List<Token>(source);
        var tablesUsed = TablesIn(t);
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Is("TOP") && i > 0 && t[i - 1].Is("SELECT"))
            {
                // SELECT TOP n ... -> SELECT ... LIMIT n
                var count = t[i + 1];
                t.RemoveRange(i, 2);
                t.Add(new Token(TokenKind.Word, "LIMIT")); t.Add(count);
                i--; continue;
            }
            if (!IsCall(t, i)) continue;
            switch (t[i].Text.ToLowerInvariant())
            {
                case "datediff": // the unit becomes a string argument
                    t[i + 2] = new Token(TokenKind.String, "'" + t[i + 2].Text + "'"); break;
                case "convert": // so does the type
                    {
                        int j = i + 3; if (t[j].Is("(")) j = ClosingParen(t, j) + 1;
                        var type = string.Concat(t.GetRange(i + 2, j - i - 2).Select(x => x.Text)).ToLowerInvariant();
                        t.RemoveRange(i + 2, j - i - 2); t.Insert(i + 2, new Token(TokenKind.String, "'" + type + "'")); break;
                    }
                case "substring": t[i] = new Token(TokenKind.Word, "substr"); break;
            }
        }
        for (int i = 1; i + 1 < t.Count; i++)
            if (t[i].Is("+") && (IsTextBefore(t, i - 1, tablesUsed) || IsTextAfter(t, i + 1, tablesUsed))) t[i] = new Token(TokenKind.Operator, "||");
        return t;
    }

    bool IsTextBefore(List<Token> t, int j, List<string> tablesUsed)
    {
        if (t[j].Kind == TokenKind.String) return true;
        if (t[j].IsName) return ColumnType(t[j].Text, tablesUsed, null)?.IsText == true;
        if (!t[j].Is(")")) return false;
        for (int depth = 0, k = j; k > 0; k--)
        {
            if (t[k].Is(")")) depth++;
            else if (t[k].Is("(") && --depth == 0) return IsTextCall(t, k - 1);
        }
        return false;
    }

    bool IsTextAfter(List<Token> t, int j, List<string> tablesUsed)
    {
        if (t[j].Kind == TokenKind.String) return true;
        if (IsCall(t, j)) return IsTextCall(t, j);
        if (j + 2 < t.Count && t[j + 1].Is(".")) j += 2;
        return t[j].IsName && ColumnType(t[j].Text, tablesUsed, null)?.IsText == true;
    }

    static bool IsTextCall(List<Token> t, int f) => f >= 0 && t[f].Kind == TokenKind.Word
        && (TextFunctions.Contains(t[f].Text) || t[f].Is("convert") && SqlType.Parse(t[f + 2].Text.Trim('\''))?.IsText == true);

    List<string> TablesIn(List<Token> t) => t.Where(x => x.IsName && tables.ContainsKey(x.Text)).Select(x => x.Text).Distinct(StringComparer.OrdinalIgnoreCase).ToList();

    SqlType ColumnType(string name, List<string> tablesUsed, Dictionary<string, SqlType> aliases)
    {
        foreach (var table in tablesUsed) foreach (var (column, type) in tables[table]) if (column.Equals(name, StringComparison.OrdinalIgnoreCase)) return type;
        if (aliases != null && aliases.TryGetValue(name, out var aliased)) return aliased;
        foreach (var columns in tables.Values) foreach (var (column, type) in columns) if (column.Equals(name, StringComparison.OrdinalIgnoreCase)) return type;
        return null;
    }

    // ---- result column types of expressions ----

    // The types of the first SELECT's columns (null where one is *).
    List<SqlType> ColumnTypes(List<Token> t)
    {
        var tablesUsed = TablesIn(t);
        var aliases = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
        List<SqlType> first = null;
        for (int i = t.Count - 1; i >= 0; i--)
        {
            if (!t[i].Is("SELECT")) continue;
            var items = new List<List<Token>>(); var current = new List<Token>(); int depth = 0;
            for (int j = i + 1; j < t.Count; j++)
            {
                var k = t[j];
                if (k.Is("(")) depth++;
                else if (k.Is(")") && depth-- == 0) break;
                if (depth == 0 && (k.Is("FROM") || k.Is("WHERE") || k.Is("GROUP") || k.Is("ORDER") || k.Is("UNION"))) break;
                if (depth == 0 && k.Is(",")) { items.Add(current); current = new(); continue; }
                current.Add(k);
            }
            items.Add(current);
            if (items.Any(x => x.Count > 0 && x[^1].Is("*"))) { first = null; continue; }
            first = new();
            foreach (var item in items)
            {
                var expression = item; string name = null;
                if (item.Count >= 3 && item[^2].Is("AS")) { name = item[^1].Text; expression = item.GetRange(0, item.Count - 2); }
                else if (item.Count >= 2 && item[^1].IsName && (item[^2].Kind != TokenKind.Operator || item[^2].Is(")"))) { name = item[^1].Text; expression = item.GetRange(0, item.Count - 1); }
                var type = ExpressionType(expression, tablesUsed, aliases);
                first.Add(type);
                if (name != null && type != null) aliases[name] = type;
            }
        }
        return first;
    }

    SqlType ExpressionType(List<Token> e, List<string> tablesUsed, Dictionary<string, SqlType> aliases)
    {
        while (e.Count > 2 && e[0].Is("(") && ClosingParen(e, 0) == e.Count - 1) e = e.GetRange(1, e.Count - 2);
        if (e.Count == 0) return null;
        // Any concatenation is typed varchar(8000) here, whereas SQL Server gives varchar of the
        // operands' summed lengths, capped at 8000.
        if (e.Any(x => x.Is("||"))) return new SqlType(Kind.VarChar, 8000);
        // the operands of arithmetic outside parentheses
        var operands = new List<List<Token>>(); var current = new List<Token>(); int depth = 0;
        foreach (var k in e)
        {
            if (k.Is("(")) depth++; else if (k.Is(")")) depth--;
            if (depth == 0 && k.Kind == TokenKind.Operator && k.Text is "+" or "-" or "*" or "/") { if (current.Count > 0) operands.Add(current); current = new(); continue; }
            current.Add(k);
        }
        if (current.Count > 0) operands.Add(current);
        if (operands.Count > 1 || operands.Count == 1 && operands[0].Count != e.Count)
        {
            var types = operands.Select(o => ExpressionType(o, tablesUsed, aliases)).ToList();
            if (types.Any(x => x == null)) return null;
            // Every decimal arithmetic result gets precision 38 and the largest operand scale,
            // whereas SQL Server works them out per operator: decimal(18,2) * decimal(18,2) has
            // scale 4 there, but 2 here.
            if (types.Any(x => x.Kind == Kind.Decimal)) return new SqlType(Kind.Decimal, 0, 38, types.Max(x => x.Scale));
            if (types.Any(x => x.Kind == Kind.Float)) return new SqlType(Kind.Float);
            if (types.Any(x => x.IsText)) return new SqlType(Kind.VarChar, 8000);
            return new SqlType(Kind.Int, 4);
        }
        if (e.Count == 1)
            return e[0].Kind switch
            {
                TokenKind.String => new SqlType(Kind.VarChar, Math.Max(1, e[0].Text.Length - 2)),
                TokenKind.Number => e[0].Text.Contains('.') ? new SqlType(Kind.Decimal, 0, 38, e[0].Text.Length - e[0].Text.IndexOf('.') - 1) : new SqlType(Kind.Int, 4),
                TokenKind.Word or TokenKind.Quoted => ColumnType(e[0].Text, tablesUsed, aliases),
                _ => null
            };
        if (e.Count == 3 && e[1].Is(".")) return ColumnType(e[2].Text, tablesUsed, aliases);
        if (!IsCall(e, 0) || ClosingParen(e, 1) != e.Count - 1) return null;
        var arguments = e.GetRange(2, e.Count - 3);
        int comma = 0; depth = 0;
        for (; comma < arguments.Count; comma++) { if (arguments[comma].Is("(")) depth++; else if (arguments[comma].Is(")")) depth--; else if (depth == 0 && arguments[comma].Is(",")) break; }
        var first = arguments.GetRange(0, comma);
        switch (e[0].Text.ToLowerInvariant())
        {
            case "count" or "datediff" or "patindex": return new SqlType(Kind.Int, 4);
            case "sum":
                var summed = ExpressionType(first, tablesUsed, aliases);
                return summed == null ? null : summed.Kind == Kind.Decimal ? new SqlType(Kind.Decimal, 0, 38, summed.Scale) : summed.Kind is Kind.Int or Kind.Bit ? new SqlType(Kind.Int, 4) : summed;
            case "coalesce": return ExpressionType(first, tablesUsed, aliases);
            case "getdate": return new SqlType(Kind.DateTime, 8);
            case "convert": return SqlType.Parse(arguments[0].Text.Trim('\''));
            default: return TextFunctions.Contains(e[0].Text) ? new SqlType(Kind.VarChar, 8000) : null;
        }
    }

    // ---- CREATE TABLE and CREATE PROCEDURE ----

    // Columns are "name type [IDENTITY(1,1)] [NOT NULL] [DEFAULT value]"; an IDENTITY column becomes SQLite's
    // autoincrementing key, char and varchar columns take the SQLSRV collation.
    string CreateTable(List<Token> t, out string name)
    {
        name = t[2].Text;
        int open = 3, close = ClosingParen(t, open);
        var columns = new List<List<Token>>(); var current = new List<Token>(); int depth = 0;
        for (int i = open + 1; i < close; i++)
        {
            if (t[i].Is("(")) depth++; else if (t[i].Is(")")) depth--;
            if (depth == 0 && t[i].Is(",")) { columns.Add(current); current = new(); } else current.Add(t[i]);
        }
        columns.Add(current);
        var parts = new List<string>();
        foreach (var column in columns)
        {
            int end = column.Count > 2 && column[2].Is("(") ? ClosingParen(column, 2) + 1 : 2;
            var type = string.Join("_", column.GetRange(1, end - 1).Where(x => x.Kind != TokenKind.Operator).Select(x => x.Text.ToLowerInvariant()));
            var rest = column.GetRange(end, column.Count - end);
            int identity = rest.FindIndex(x => x.Is("IDENTITY"));
            if (identity >= 0) rest.RemoveRange(identity, ClosingParen(rest, identity + 1) - identity + 1);
            // The IDENTITY seed and increment are dropped and the column is made the table's
            // primary key, which SQL Server does not do for IDENTITY alone.
            var head = identity >= 0 ? "INTEGER PRIMARY KEY AUTOINCREMENT" : type + (SqlType.Parse(type).IsText ? " COLLATE SQLSRV" : "");
            parts.Add((new Token(TokenKind.Quoted, column[0].Text) + " " + head + " " + string.Join(" ", rest)).Trim());
        }
        return $"CREATE TABLE {new Token(TokenKind.Quoted, name)} ({string.Join(", ", parts)})";
    }

    // Stores datetime columns as FormatDate text, smalldatetime rounded to the minute, whatever form they were given in.
    void AfterCreate(string table)
    {
        LoadColumns(table);
        var dates = tables[table].Where(c => c.Type?.Kind == Kind.DateTime).ToList();
        if (dates.Count == 0) return;
        string quote(string s) => new Token(TokenKind.Quoted, s).ToString();
        var set = string.Join(", ", dates.Select(c => $"{quote(c.Column)} = tsdate({quote(c.Column)}, {(c.Type.Size == 4 ? 1 : 0)})"));
        var update = $"BEGIN UPDATE {quote(table)} SET {set} WHERE rowid = NEW.rowid; END";
        Run($"CREATE TRIGGER {quote(table + "_dti")} AFTER INSERT ON {quote(table)} {update}");
        Run($"CREATE TRIGGER {quote(table + "_dtu")} AFTER UPDATE OF {string.Join(", ", dates.Select(c => quote(c.Column)))} ON {quote(table)} {update}");
    }

    // CREATE PROCEDURE name @p1 type, @p2 type AS BEGIN statements END
    void AddProcedure(List<Token> t)
    {
        var procedure = new Procedure();
        int i = 3;
        for (; !t[i].Is("AS"); i++)
            if (t[i].Kind == TokenKind.Parameter) procedure.Parameters.Add(t[i].Text);
        procedure.Body = t.GetRange(i + 2, t.Count - i - 3);
        procedures[t[2].Text] = procedure;
    }

    // ---- SQL Server functions on SQLite values ----

    public static string FormatDate(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Invariant);
    /// <summary>
    /// Seconds alone decide the rounding, so 12:00:29.999 becomes 12:00 here, while SQL Server's
    /// smalldatetime rounds 29.999 seconds or more up to 12:01.
    /// </summary>
    public static DateTime RoundToMinute(DateTime d) => new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0).AddMinutes(d.Second >= 30 ? 1 : 0);

    // FormatDate text, the other forms the scripts write (yyyy-MM-dd HH:mm:ss) and convert style 112 (yyyyMMdd).
    public static DateTime? ParseDate(object value)
    {
        if (value == null) return null;
        var s = ToText(value).Trim();
        if (DateTime.TryParseExact(s, "yyyyMMdd", Invariant, DateTimeStyles.None, out var d) || DateTime.TryParse(s, Invariant, DateTimeStyles.None, out d)) return d;
        return null;
    }

    // convert(datetime, value) and convert(varchar(n), date, 112).
    static object ConvertValue(string type, object value, object style)
    {
        var target = SqlType.Parse(type);
        if (value == null) return null;
        // A value that is not a date gives NULL here, where SQL Server's convert to datetime fails
        // with a conversion error.
        if (target.Kind == Kind.DateTime) return ParseDate(value) is DateTime d ? FormatDate(d) : null;
        // Only style 112 is honored; any other style is ignored and the value is written as plain
        // text, unlike SQL Server, which formats by each style number.
        var text = Convert.ToInt32(style ?? 0L) == 112 && ParseDate(value) is DateTime date ? date.ToString("yyyyMMdd", Invariant) : ToText(value);
        // A varchar with no length parses to size 0, so the result is empty here, while SQL
        // Server's CONVERT takes a bare varchar as varchar(30).
        return text.Length > target.Size ? text[..target.Size] : text;
    }

    // patindex: % any run, [...] a character class, any other character itself; 1-based, 0 when not found.
    static long PatIndex(string pattern, string text)
    {
        bool anchoredStart = !pattern.StartsWith('%'), anchoredEnd = !pattern.EndsWith('%');
        var regex = new StringBuilder(anchoredStart ? "^" : "");
        // An underscore is matched as a literal character here, whereas in SQL Server's patindex
        // it stands for any one character.
        foreach (Match m in Regex.Matches(pattern.Trim('%'), @"\[[^\]]*\]|%|."))
            regex.Append(m.Value switch { "%" => ".*?", var c when c.Length > 1 => "[" + c[1..^1].Replace("\\", "\\\\") + "]", var c => Regex.Escape(c) });
        var match = Regex.Match(text, regex + (anchoredEnd ? "$" : ""), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        return match.Success ? match.Index + 1 : 0;
    }
}
