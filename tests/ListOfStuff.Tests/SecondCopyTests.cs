/*
 * Tests the second-copy behaviour from outside the process. It starts the script twice in the same
 * fresh working directory and uses xdotool to watch for visible windows by exact title, which
 * shows when each copy has got through its start. Then it presses Return in the second copy's
 * message window and expects that copy to exit while the first keeps running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ListOfStuff.Tests
{
    /// <summary>
    /// Starts the program twice through the stubs/ start script, as the README starts it, and
    /// answers the second copy's message with xdotool.
    /// </summary>
    public class SecondCopyTests
    {
        /// <summary>
        /// Goes up five folders from the test output folder to reach the stubs folder.
        /// </summary>
        static readonly string Script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/ListOfStuff.sh"));

        static Process Run(string file, string arguments, string directory = "")
        {
            return Process.Start(new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = directory,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
        }

        static string[] Windows(string name)
        {
            // The title is anchored with ^ and $ so a window whose title only contains the name
            // does not match; the output has one window id per line.
            var search = Run("xdotool", "search --onlyvisible --name \"^" + name + "$\"");
            search.WaitForExit();
            return search.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // A window is shown once its form has loaded, so past the copy's instance check.
        static string WaitForNewWindow(string name, string[] before)
        {
            // 300 tries, 100 ms apart, give about thirty seconds; ids already in before are
            // skipped, which tells a new window apart from earlier ones with the same title.
            for (int i = 0; i < 300; i++)
            {
                var shown = Windows(name).Except(before).FirstOrDefault();
                if (shown != null)
                    return shown;
                Thread.Sleep(100);
            }
            throw new TimeoutException("no window " + name);
        }

        [Fact]
        public void ASecondCopyShowsTheMessageAndEndsWhileTheFirstGoesOn()
        {
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // List windows that are already open are recorded so the first copy's window can be
            // found by difference.
            var lists = Windows("List");
            var first = Run("sh", Script, directory);
            try
            {
                WaitForNewWindow("List", lists);
                var second = Run("sh", Script, directory);
                var message = WaitForNewWindow("stuffdev says", Windows("stuffdev says"));
                // The second copy must still be running while its message is on screen.
                Assert.False(second.HasExited);

                Run("xdotool", "key --window " + message + " Return").WaitForExit();

                // After Return, the second copy has up to 30 seconds to end on its own.
                Assert.True(second.WaitForExit(30000));
                Assert.False(first.HasExited);
            }
            finally
            {
                // The first copy does not end by itself in this test, so it is killed before its
                // working directory is removed.
                if (!first.HasExited)
                    first.Kill();
                Directory.Delete(directory, true);
            }
        }
    }
}
