/*
 * Appends timestamped, levelled lines to one log file through a single StreamWriter. GetTracer
 * opens the file, and every other call returns the same tracer so calls can be chained. The indent
 * level is shared state: it applies to each line written after Indent until UnIndent. End closes
 * the writer.
 */
using System.Text;

namespace Koioto.Support;

/// <summary>
/// ログを 1 回の起動につき 1 つのファイルに書く。各メソッドは続けて呼べるように自身を返す。
/// </summary>
public class Tracer
{
    private readonly StreamWriter Writer;
    private int IndentLevel;

    private Tracer(StreamWriter writer)
    {
        Writer = writer;
    }

    /// <summary>
    /// フォルダを作り、指定したファイルに書き込む Tracer を返す。
    /// </summary>
    public static Tracer GetTracer(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        // Append keeps earlier runs' lines. FileShare.ReadWrite lets the file be opened elsewhere
        // while this writer holds it.
        var stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        // The encoding writes no byte order mark.
        return new Tracer(new StreamWriter(stream, new UTF8Encoding(false)));
    }

    public Tracer Info(string message) => Write("INFO", message);

    public Tracer Warn(string message) => Write("WARN", message);

    public Tracer Error(string message) => Write("ERROR", message);

    /// <summary>
    /// 以降の行を 1 段下げる。
    /// </summary>
    public Tracer Indent()
    {
        IndentLevel++;
        return this;
    }

    public Tracer UnIndent()
    {
        // Stops at zero, so an extra UnIndent is ignored.
        if (IndentLevel > 0) IndentLevel--;
        return this;
    }

    public Tracer Flush()
    {
        lock (Writer) Writer.Flush();
        return this;
    }

    /// <summary>
    /// ファイルを閉じる。以降は書き込めない。
    /// </summary>
    public Tracer End()
    {
        // Later Write or Flush calls reach a disposed writer.
        lock (Writer) Writer.Dispose();
        return this;
    }

    // 読み込みスレッドからも書かれるため、1 行ずつ排他する。
    private Tracer Write(string level, string message)
    {
        // Each indent level adds four spaces before the message, so level 2 gives eight.
        var line = $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff} [{level}] {new string(' ', IndentLevel * 4)}{message}";
        lock (Writer) Writer.WriteLine(line);
        return this;
    }
}
