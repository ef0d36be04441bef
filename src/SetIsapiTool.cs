/*
 * Runs the lines of a text file as commands in a hidden cmd process and traces what cmd prints.
 * GetCommands loads the file's lines. Shellone starts cmd with its input, output and error streams
 * redirected, writes each line followed by exit, and drains both output streams. It returns true
 * only when the error stream is empty.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IsaiTool
{
    public class SetIsapiTool
    {
        private static List<string> GetCommands(string sfilename)
        {
            if (string.IsNullOrEmpty(sfilename))
            {
                return null;
            }
            // A name with no colon is treated as relative and joined to the current directory, so
            // "cmds.txt" becomes the current directory's cmds.txt. A name with a drive letter is
            // used unchanged.
            if (sfilename.IndexOf(':') < 0)
            {
                sfilename = Path.Combine(Environment.CurrentDirectory, sfilename);
            }
            if (!File.Exists(sfilename))
            {
                return null;
            }
            List<string> lst = new List<string>();
            using (StreamReader sr = new StreamReader(sfilename, Encoding.Default))
            {
                if (sr != null)
                {
                    try
                    {
                        // If a read fails part way through, the exception is swallowed and the
                        // lines read so far are still returned.
                        while (!sr.EndOfStream)
                        {
                            lst.Add(sr.ReadLine());
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (sr != null)
                        {
                            sr.Close();
                        }
                    }
                }
            }
            return lst;
        }
        public static bool Shellone(string sfilename)
        {
            try
            {
                // This is null for an empty name or a missing file; cmd still starts and then
                // receives only exit.
                List<string> commands = GetCommands(sfilename);
                ProcessStartInfo ostartinfo = new ProcessStartInfo("cmd");
                ostartinfo.CreateNoWindow = true;
                ostartinfo.UseShellExecute = false;
                ostartinfo.RedirectStandardInput = true;
                ostartinfo.RedirectStandardOutput = true;
                ostartinfo.RedirectStandardError = true;

                using Process oprocess = new Process();
                oprocess.StartInfo = ostartinfo;
                oprocess.Start();

                if (commands != null && commands.Count > 0)
                {
                    foreach (string command in commands)
                    {
                        oprocess.StandardInput.WriteLine(command);
                    }
                }
                // Without exit, cmd would keep waiting for input, and the ReadToEnd below would
                // never return.
                oprocess.StandardInput.WriteLine("exit");
                // The error stream is read at the same time, so a full error pipe can't block cmd.
                Task<string> errorRead = oprocess.StandardError.ReadToEndAsync();
                string strOutput = oprocess.StandardOutput.ReadToEnd();
                Trace.WriteLine("output:");
                Trace.WriteLine(strOutput);
                string strerror = errorRead.Result;
                Trace.WriteLine("errput:");
                Trace.WriteLine(strerror);
                // The result of this wait is not checked, so a cmd that is still running after 10
                // seconds does not change the return value.
                oprocess.WaitForExit(10000);
                // Success depends only on cmd writing no error text, not on its exit code; any
                // exception above also gives false.
                if (string.IsNullOrEmpty(strerror))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
