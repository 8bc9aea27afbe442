/*
 * Runs the Example program as a child dotnet process, drives it with typed commands and
 * environment variables, and checks its printed trace of SmartBeat and Binding calls. One check
 * also calls SmartBeatBehaviour.SetUserId in process with Console output captured.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

namespace Saga.Tests
{
    /// <summary>The crash-report hook and the native Binding calls, in runs of the example.</summary>
    public class DeviceTests
    {
        static string Run(string commands, params (string, string)[] environment)
        {
            var start = new ProcessStartInfo("dotnet", "Example.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
            // An inherited SAGA_SERVER_URL is removed so it doesn't reach the child. The given
            // pairs are then set, replacing any inherited values.
            start.Environment.Remove("SAGA_SERVER_URL");
            foreach (var (name, value) in environment) start.Environment[name] = value;
            using var run = Process.Start(start);
            run.StandardInput.Write(commands + "\nquit\n");
            // Closing input after quit marks the end of the commands. Reading all output before
            // WaitForExit keeps a full output pipe from stalling the child.
            run.StandardInput.Close();
            var output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            return output;
        }

        [Fact]
        public void SmartBeatHearsTheStartThePausesAndTheUserIds()
        {
            var output = Run("pause\nresume\nuserid \nuserid player-7");
            Assert.Contains("SmartBeat.init(YOUR_SMARTBEAT_APP_KEY, True)\nSmartBeat.enableLog()\n", output);
            Assert.Contains("SmartBeat.onPause(True)\nSmartBeat.onPause(False)\nSmartBeat.setUserId(player-7)\n", output);
            // Splitting on setUserId gives two parts only when the call appears once, so the blank
            // userid command must print nothing.
            Assert.Equal(2, output.Split("setUserId").Length);

            var log = new StringWriter();
            var console = Console.Out;
            // Console output is redirected only around this call and then restored, so the trace
            // for the null id is read from the StringWriter.
            Console.SetOut(log);
            new GameObject("SmartBeat", typeof(SmartBeat.SmartBeatBehaviour)).GetComponent<SmartBeat.SmartBeatBehaviour>().SetUserId(null);
            Console.SetOut(console);
            Assert.EndsWith("SmartBeat.setUserId(null)\n", log.ToString());
        }

        [Fact]
        public void BindingAnswersFromTheRunsLocaleTimeZoneAndSettings()
        {
            var clipboard = Path.GetTempFileName();
            // LC_ALL is emptied because it would override LANG. SAGA_SCHEMES lists the schemes
            // reported as available, and SAGA_CLIPBOARD names the file that the copy command
            // writes.
            var japan = Run("device\ncopy こんにちは\nscheme line", ("LANG", "ja_JP.UTF-8"), ("LC_ALL", ""), ("TZ", "Asia/Tokyo"), ("SAGA_SCHEMES", "twitter,line"), ("SAGA_CLIPBOARD", clipboard));
            Assert.Contains("language ja, locale ja_JP, time zone Asia/Tokyo\n", japan);
            Assert.Contains("scheme line available: True\n", japan);
            Assert.Equal("こんにちは", File.ReadAllText(clipboard));

            // The same clipboard file is reused, so finding bonjour shows that the second run
            // overwrote it. Because line is missing from SAGA_SCHEMES, it reports False.
            var france = Run("device\ncopy bonjour\nscheme line", ("LANG", "fr_FR.UTF-8"), ("LC_ALL", ""), ("TZ", "Europe/Paris"), ("SAGA_SCHEMES", "twitter"), ("SAGA_CLIPBOARD", clipboard));
            Assert.Contains("language fr, locale fr_FR, time zone Europe/Paris\n", france);
            Assert.Contains("scheme line available: False\n", france);
            Assert.Equal("bonjour", File.ReadAllText(clipboard));
        }
    }
}
