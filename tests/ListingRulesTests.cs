/*
 * Checks the rules by which the main window lists devices against FUI files. These cover version
 * patterns with '*', how FUI command lines, comments, names and times are read, product aliases
 * and own products, per-device options and times, and the host name passed when the DLLs start. A
 * single ListingFixture writes every FUI file and device first and builds one MainForm. Every test
 * shares that form and reads its rows through Bench.Rows.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using DllController;
using Xunit;

namespace DllController.Tests
{
    /// <summary>One main window built on many devices and FUI files.</summary>
    public class ListingFixture : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so Bench has set the current
        /// folder, NN3_PRODUCTS and NN3_LOG before the MainForm is built.
        /// </summary>
        public readonly Bench Bench = new Bench();
        public readonly MainForm Form;

        public ListingFixture()
        {
            // Everything must be written before the MainForm at the end. The tests only read the
            // rows that form lists when it is built, and a device added later is not listed until
            // a Scan.
            Bench
                // Version patterns
                .Fui("starmidxp.fui", "STAR-MID", "Application", "1.*.3")
                .Device("1100000000000001", "STAR-MID", "1.5.3")
                .Device("1100000000000002", "STAR-MID", "1.5.4")
                .Fui("starendxp.fui", "STAR-END", "Application", "1.2*")
                .Device("1100000000000003", "STAR-END", "1.25")
                .Device("1100000000000004", "STAR-END", "1.2")
                .Fui("lengthxp.fui", "LENGTH", "Application", "3.10")
                .Device("1100000000000005", "LENGTH", "3.10")
                .Device("1100000000000006", "LENGTH", "3.1")
                .Device("1100000000000007", "LENGTH", "3.100")
                .Device("1100000000000008", "LENGTH", "")
                // FUI files
                .Fui("sub/pathsxp.fui", "PATHS", "Application", "2", commandLine: "./bin/up.exe ./a.bin ../b.bin plain",
                    options: "-I")
                .Device("1200000000000001", "PATHS", "1", ip: "10.0.1.2")
                .Fui("upperxp.fui", "UPPER", "Application", "2", commandLine: "../tools/up.exe")
                .Device("1200000000000002", "UPPER", "1")
                .Fui("commentxp.fui", "LONG-COMMENT", new string('c', 33), "2")
                .Device("1200000000000003", "LONG-COMMENT", "1")
                .Fui("namexp.fui", new string('N', 32), "Application", "2")
                .Device("1200000000000004", new string('N', 32), "1")
                .Fui("badtimexp.fui", "BAD-TIME", "Application", "2", time: "9x")
                .Device("1200000000000005", "BAD-TIME", "1")
                // Aliases and own products
                .Fui("far1xp.fui", "FAR-14x7 UIP UNIT", "Application", "1.0")
                .Fui("gd700xp.fui", "GD-700 UIP UNIT", "Application", "1.0")
                .Fui("rcuxp.fui", "RCU-021", "Boot", "1.0")
                .Device("1300000000000000", "", "0.1")
                .Device("1300000000000001", "UIP", "0.1", isMyProduct: 2)
                .Device("1300000000000002", "UIP", "0.1", isMyProduct: 0)
                .Fui("own1xp.fui", "OWN", "Application", "1.0", ownTime: "300",
                    ownCommandLine: "../own.exe ./c.bin", ownOptions: "-D")
                .Fui("own2xp.fui", "OWN", "Application", "1.1", ownTime: "300",
                    ownCommandLine: "../own.exe ./c.bin", ownOptions: "-D")
                .Fui("own3xp.fui", "OWN", "Boot", "1.0")
                .Device("1300000000000003", "OWN", "0.1", isMyProduct: 2, ip: "10.0.3.4")
                // Options and times
                .Fui("optxp.fui", "OPT", "Application", "2", time: "60", commandLine: "./up.exe", options: "-I -D -N -X")
                .Device("14000000000000AB", "OPT", "1", isMyProduct: 0, ip: "10.1.2.3")
                .Device("24000000000000CD", "OPT", "1", isMyProduct: 1)
                .Device("00000000000000EF", "OPT", "1", isMyProduct: 1);
            // Built without Show, so the rows the tests check are those the constructor lists.
            Form = new MainForm();
        }

        public void Dispose()
        {
            // Runs once, after the last test of the class, because the form is shared.
            Form.Dispose();
        }
    }

    public class ListingRulesTests : IClassFixture<ListingFixture>
    {
        readonly ListingFixture listing;

        public ListingRulesTests(ListingFixture listing)
        {
            this.listing = listing;
        }

        int RowCount(string uniqueId)
        {
            // Zero means the device was not listed at all.
            return Bench.Rows(listing.Form, uniqueId).Length;
        }

        DataRow Row(string uniqueId)
        {
            // Single throws when a device has no row or more than one, so each use also asserts
            // exactly one row.
            return Bench.Rows(listing.Form, uniqueId).Single();
        }

        /// <summary>
        /// Device i ends in the digit i, so the array reads in device order. With pattern 1.*.3,
        /// 1.5.3 is not listed but 1.5.4 is. With 1.2*, 1.25 is not listed but 1.2 is. With 3.10,
        /// only 3.10 matches, and 3.1, 3.100 and the empty version are all listed.
        /// </summary>
        [Fact]
        public void ADeviceIsListedWhenItsVersionDoesNotMatchTheFuiPattern()
        {
            // '*' in the middle, '*' at the end (at least one character), shorter, longer, empty.
            Assert.Equal(new[] { 0, 1, 0, 1, 0, 1, 1, 1 }, Enumerable.Range(1, 8)
                .Select(i => RowCount("110000000000000" + i)));
        }

        [Fact]
        public void FuiCommandLinesTimesAndLineLengthsAreRead()
        {
            // A path starting with ./ is joined to the FUI file's own folder with a backslash, and
            // the rest keeps its forward slashes. So ./bin/up.exe in sub becomes sub\bin/up.exe.
            string sub = Path.Combine(listing.Bench.Folder, "sub");
            DataRow paths = Row("1200000000000001");
            Assert.Equal(sub + "\\bin/up.exe", paths["Path"]);
            // Arguments starting with ./ or ../ become absolute and quoted, and plain words stay
            // as they are. The -I option is followed by the device's address and a trailing space.
            Assert.Equal("\"" + sub + "\\a.bin\" \"" + sub + "\\..\\b.bin\" plain -I10.0.1.2 ", paths["Argument"]);
            // The ../ is kept as \.. after the folder and is not resolved.
            Assert.Equal(listing.Bench.Folder + "\\..\\tools/up.exe", Row("1200000000000002")["Path"]);
            // A comment of 33 characters leaves its device unlisted, while a name of 32 characters
            // is still read.
            Assert.Equal(0, RowCount("1200000000000003"));
            Assert.Equal(1, RowCount("1200000000000004"));
            // A time that does not parse as a number, here 9x, still lists the device, with 0
            // seconds.
            Assert.Equal("0", Row("1200000000000005")["[sec]"]);
        }

        [Fact]
        public void AliasesMatchSeveralFuisAndOwnProductsListTheApplicationOnce()
        {
            // A device with no name matches no FUI, and the devices after it are still listed.
            Assert.Equal(0, RowCount("1300000000000000"));
            // The own product (flag 2) named UIP is listed once under each of the two FUIs whose
            // names end in UIP UNIT.
            Assert.Equal(new[] { "FAR-14x7 UIP UNIT", "GD-700 UIP UNIT" },
                Bench.Rows(listing.Form, "1300000000000001").Select(r => (string)r["Product name"]).OrderBy(n => n));
            // The same name with flag 0 gives three rows instead of two.
            Assert.Equal(3, RowCount("1300000000000002"));

            // Of the three OWN FUIs, exactly one Application row is listed. It takes the FUI's
            // own-product time, command line and options, and its Dummy field holds 1.
            DataRow own = Row("1300000000000003");
            Assert.Equal(new object[] { "Application", "300", listing.Bench.Folder + "\\..\\own.exe",
                "\"" + listing.Bench.Folder + "\\c.bin\" -D10.0.3.4 ", "1" },
                new[] { own["Update item"], own["[sec]"], own["Path"], own["Argument"], own["Dummy"] });
        }

        [Fact]
        public void OptionsAndTheDirectOrRelayTimeFollowTheDevice()
        {
            DataRow direct = Row("14000000000000AB");
            // The -I and -D options take the device's address and -N its unique ID; after -X the
            // string ends in two spaces.
            Assert.Equal("-I10.1.2.3 -D10.1.2.3 -N14000000000000AB  ", direct["Argument"]);
            Assert.Equal("60", direct["[sec]"]);
            // The relay device whose ID starts 24 gets twice the FUI time, 60 becoming 120, while
            // the relay whose ID starts 00 keeps 60.
            Assert.Equal("120", Row("24000000000000CD")["[sec]"]);
            Assert.Equal("60", Row("00000000000000EF")["[sec]"]);
        }

        [Fact]
        public void TheHostNameIsMfAndTheLastTwoAddressBytes()
        {
            // The first logged call is the one that starts the DLLs. Split on spaces, its fields
            // are the call name, the host name and an address.
            string[] call = listing.Bench.Calls().First().Split(' ');
            byte[] ip = IPAddress.Parse(call[2]).GetAddressBytes();
            Assert.Equal("InitialNN3Dlls", call[0]);
            Assert.Equal("MF" + ip[2].ToString("d03") + ip[3].ToString("d03"), call[1]);
            // The address passed must be one of this machine's own addresses.
            Assert.Contains(IPAddress.Parse(call[2]), Dns.GetHostEntry(Dns.GetHostName()).AddressList);
        }
    }
}
