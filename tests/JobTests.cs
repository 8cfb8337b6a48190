using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Example;
using Stubs;
using Xunit;

// Every test takes ports 80 and 23 on 127.0.0.1.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each job from the input the site sets to what the controller stand-in receives, with the
    /// modules joined as example/ joins them.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Built but not started, so a test can leave the controller unreachable; Dispose frees
        /// ports 80 and 23 for the next test.
        /// </summary>
        readonly ACM200Device device = new ACM200Device("127.0.0.1");
        /// <summary>
        /// Each output the site reports, as "NAME VALUE", in the order reported.
        /// </summary>
        readonly List<string> outputs = new List<string>();

        public void Dispose()
        {
            device.Dispose();
        }

        /// <summary>
        /// With controllerUp false nothing listens on the controller's ports, so every command the
        /// modules send fails.
        /// </summary>
        Site Start(ushort resetTime = 0, bool controllerUp = true)
        {
            if (controllerUp)
                device.Start();
            Site site = new Site("127.0.0.1", 3, 4, 1, resetTime, (name, value) => outputs.Add(name + " " + value));
            site.Set("RECEIVER", "5");
            site.Set("TRANSMITTER", "2");
            return site;
        }

        [Fact]
        public void JoinSendsMatrixModeThenTheRoute()
        {
            Site site = Start();
            site.Set("MODE", "2");
            // Only the JOIN runs inside Printed, so the URL line comes from that set; in the cmd
            // query the command's spaces appear as %20.
            string printed = Printed(() => site.Set("JOIN", "1"));
            // MODE 2 gives the route command AFR; compare VFR after CONNECT, where the route comes
            // from the preset's TYPE 1.
            Assert.Equal(new[] { "OUT 5 MODE MX", "OUT 5 AFR 2" }, device.Commands);
            Assert.Contains("URL: http://127.0.0.1/cgi-bin/submit?cmd=OUT%205%20AFR%202", printed);
        }

        /// <summary>What is printed to the console while run runs, on any thread.</summary>
        static string Printed(Action run)
        {
            TextWriter stdout = Console.Out;
            StringWriter console = new StringWriter();
            // Synchronized because writes can come from other threads, such as the stub TCP
            // client's callbacks.
            Console.SetOut(TextWriter.Synchronized(console));
            try { run(); }
            finally { Console.SetOut(stdout); }
            return console.ToString();
        }

        /// <summary>
        /// With RESETTIME 5 the preset goes on to clear every output it set, after the join; with 0
        /// only JOIN returns to 0.
        /// </summary>
        [Theory]
        [InlineData(5, "JOIN 0", "RECEIVER 0", "TRANSMITTER 0", "MODE 0", "CONNECTION_FB 0")]
        [InlineData(0, "JOIN 0")]
        public void ConnectRoutesThePresetThroughTheProcessor(int resetTime, params string[] afterJoin)
        {
            Site site = Start((ushort)resetTime);
            // The preset's outputs are copied into the processor inputs of the same name, so the
            // processor sends with 3 and 4 rather than the 5 and 2 set in Start.
            site.Set("CONNECT", "1");
            Assert.Equal(new[] { "OUT 3 MODE MX", "OUT 3 VFR 4" }, device.Commands);
            List<string> expected = new List<string> { "CONNECTION_FB 1", "RECEIVER 3", "TRANSMITTER 4", "MODE 1", "JOIN 1" };
            expected.AddRange(afterJoin);
            Assert.Equal(expected, outputs);
        }

        /// <summary>
        /// Toggles send ON when set and OFF when cleared; one-shot commands send once on the rise
        /// and nothing on the clear.
        /// </summary>
        [Theory]
        [InlineData("RECEIVER_CEC", "OUT 5 CEC ON", "OUT 5 CEC OFF")]
        [InlineData("TRANSMITTER_CEC", "IN 2 CEC ON", "IN 2 CEC OFF")]
        [InlineData("FAST_SWITCHING", "OUT 5 FAST ON", "OUT 5 FAST OFF")]
        [InlineData("HDR", "OUT 5 HDR ON", "OUT 5 HDR OFF")]
        [InlineData("STRETCH", "OUT 5 STRETCH ON", "OUT 5 STRETCH OFF")]
        [InlineData("HDCP_MANAGE", "OUT 5 DGB ON", "OUT 5 DGB OFF")]
        [InlineData("IR_PORT", "IR ON", "IR OFF")]
        [InlineData("MATRIX_MODE", "OUT 5 MODE MX")]
        [InlineData("VIDEO_WALL_MODE", "OUT 5 MODE VW")]
        [InlineData("HDMI_AUDIO", "IN 2 AUDORG")]
        [InlineData("ANALOG_AUDIO", "IN 2 AUDANA")]
        [InlineData("AUTO_AUDIO", "IN 2 AUDAUTO")]
        [InlineData("REBOOT_RECEVIER", "OUT5 RB")]
        [InlineData("REBOOT_TRANSMITTER", "IN2 RB")]
        public void DigitalInputSetThenClearedSends(string input, params string[] commands)
        {
            Site site = Start();
            site.Set(input, "1");
            site.Set(input, "0");
            Assert.Equal(commands, device.Commands);
        }

        /// <summary>
        /// The first value is refused and sends nothing; for example ROTATE 45 is dropped and
        /// ROTATE 90 sends OUT 5 ROTATE 90.
        /// </summary>
        [Theory]
        [InlineData("ROTATE", "45", "90", "OUT 5 ROTATE 90")]
        [InlineData("SCALER", "14", "13", "OUT 5 RES 13")]
        [InlineData("EDID", "19", "18", "EDID 2 DF 18")]
        public void AnalogInputSendsOnlyAcceptedValues(string input, string rejected, string accepted, string command)
        {
            Site site = Start();
            site.Set(input, rejected);
            site.Set(input, accepted);
            Assert.Equal(new[] { command }, device.Commands);
        }

        /// <summary>
        /// Only the first round's config and group set send anything; every later set sends
        /// nothing, including the rounds where one of the values is 10.
        /// </summary>
        [Fact]
        public void VideoWallAppliesTheConfigThenTheGroupWhileBothAreUnder10()
        {
            Site site = Start();
            site.Set("VIDEOWALL", "1");
            site.Set("VIDEOWALLCONFIG", "3");
            site.Set("VIDEOWALLGROUP", "B");
            site.Set("VIDEOWALL", "10");
            site.Set("VIDEOWALLCONFIG", "4");
            site.Set("VIDEOWALLGROUP", "C");
            site.Set("VIDEOWALL", "1");
            site.Set("VIDEOWALLCONFIG", "10");
            Assert.Equal(new[] { "VW 1 C 3 APPLY", "VW 1 C 3 G B FR 5" }, device.Commands);
        }

        [Fact]
        public void Rs232PassthroughOpensAGuestSessionOnPort23()
        {
            Site site = Start();
            string printed = Printed(() =>
            {
                site.Set("RECEIVERRS232", "PWR ON");
                // The device appends every session's bytes to one buffer, so each wait names all
                // the text received so far.
                WaitForSerial("OUT 5 GUESTPWR ONCLOSEACMGUEST");
                site.Set("TRANSMITTERRS232", "STATUS");
                WaitForSerial("OUT 5 GUESTPWR ONCLOSEACMGUESTIN 2 GUESTSTATUSCLOSEACMGUEST");
            });
            // Printed catches text from any thread, so output written from socket callbacks counts
            // too.
            Assert.Contains("OnConnected called", printed);
        }

        void WaitForSerial(string expected)
        {
            // Polls every 10 ms for up to 5 seconds because the text arrives on the device's echo
            // task; on a timeout the Assert shows what did arrive.
            Stopwatch waited = Stopwatch.StartNew();
            string serial;
            while ((serial = Serial()) != expected && waited.ElapsedMilliseconds < 5000)
                Thread.Sleep(10);
            Assert.Equal(expected, serial);
        }

        string Serial()
        {
            // Locked because Echo appends under the same lock.
            lock (device.Serial) return device.Serial.ToString();
        }

        [Fact]
        public void Rs232SettingsSendsBaudAndParity()
        {
            // Drives the driver class directly, so neither Site nor the inputs set by Start are
            // involved.
            device.Start();
            BelraTro.ACM200 acm = new BelraTro.ACM200();
            acm.init("127.0.0.1");
            acm.RS232Settings("OUT", 3, "9600", "n");
            // Baud and parity are joined with no space: 9600 and n give 9600n.
            Assert.Equal(new[] { "OUT 3 SG 9600n" }, device.Commands);
        }

        [Fact]
        public void AFailedCommandIsReportedAndTheModuleGoesOn()
        {
            // Nothing listens, so the HDR command fails; the stub's ObjectCatchHandler writes the
            // report to Console.Error.
            Site site = Start(controllerUp: false);
            TextWriter stderr = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try { site.Set("HDR", "1"); }
            finally { Console.SetError(stderr); }
            Assert.Contains("Exception in PROCESSOR", errors.ToString());
            // Once the device is up, the clear sends only OUT 5 HDR OFF: the failed ON is not sent
            // again.
            device.Start();
            site.Set("HDR", "0");
            Assert.Equal(new[] { "OUT 5 HDR OFF" }, device.Commands);
        }
    }
}
