/*
 * Entry point: it installs a resolver that finds missing assemblies in the Lib folder next to the
 * executable, then runs Init, the frame loop and Exit inside one try. Any exception is logged when
 * the Tracer exists and shown in an error dialog; the finally block always closes the log and
 * calls KeepOnlyLatestLog.Remove.
 */
using Amaoto;
using DxLibDLL;
using Koioto.Logic;
using Koioto.Support;
using Newtonsoft.Json;
using System.Reflection;
using Koioto.Scene.SongLoading;
using Koioto.Scene.SongSelect;
using Koioto.Scene.Player;
using Koioto.Plugin;
using System.Runtime.CompilerServices;

using Talsadex.Text;

using NFile = System.IO.File;
using NDirectory = System.IO.Directory;
using NPath = System.IO.Path;

namespace Koioto
{
    internal class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                var name = new AssemblyName(e.Name).Name;
                // Only the simple assembly name is used, so any version in e.Name is ignored.
                var path = NPath.Combine(NPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Lib", name + ".dll");
                if (NFile.Exists(path))
                {
                    return Assembly.LoadFrom(path);
                }
                // Returning null leaves the load failure to the runtime's normal handling.
                return null;
            };
            Run(args);
        }

        /// <summary>
        /// Keeping Run out of Main ensures the types it uses are resolved only after the
        /// AssemblyResolve handler is in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Run(string[] args)
        {
            try
            {
                Koioto.Init(args);
                Koioto.Run();
                // An exception in Init or Run skips Exit, so in that case plugins are not disabled
                // and DxLib_End is not called.
                Koioto.Exit();
            }
            catch (Exception e)
            {
                // Tracer is created partway through Init; an exception thrown before that point
                // leaves it null, so the log is skipped here and in the finally block and only the
                // dialog reports the error.
                Koioto.Tracer
                    ?.Error($"Koioto で例外が発生しました:")
                    .Indent()
                        .Error($"例外: {e.Message}")
                        .Error($"例外 スタックトレース")
                        .Indent()
                            .Error($"{e.StackTrace}")
                        .UnIndent()
                    .UnIndent()
                    .Error($"例外 スタックトレース 終了");
                
                Dialog.ErrorDialog(e);
            }
            finally
            {
                Koioto.Tracer?.Info("システムを終了しました。").Info("Thank you for playing!");
                Koioto.Tracer?.Flush();
                Koioto.Tracer?.End();
                // This runs even when no Tracer was created.
                KeepOnlyLatestLog.Remove();
            }
        }
    }
}
