/*
 * Tests XMLFileLoad against small ChipInfo documents, each written to a temporary file: a test
 * loads the file and then checks the chip records built from it, or the exception it raises.
 * LoadXmlData fills xmlData, which is keyed by the chip element's name. GetNodeValues reads from
 * that dictionary and reloads the file only when its num argument is below one. The helpers ToInt,
 * GetValue and GetInnerText are also checked directly with empty and bad input.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace GalleRen.Tests
{
    public class XMLFileLoadTests
    {
        /// <summary>
        /// Every optional part is filled in, so each TorlariaXml field can be checked; the Other
        /// element inside MultiExternName is there to show that only Item children are kept.
        /// </summary>
        const string FullChip = @"<ChipInfo><ChipList>
  <W25Q64>
    <TinFileName>w25q64.tin</TinFileName>
    <ChangeInto>W25Q64JV</ChangeInto>
    <EvBoard>EVB-2</EvBoard>
    <CustomID OriginalID=""EF4017"" Enable=""1"" MapNum=""1A"" />
    <MultiExternName><Item>W25Q64FV</Item><Other>skip</Other><Item>W25Q64BV</Item></MultiExternName>
    <InsideID IsExist=""1"" IDErrSpecialMsgType=""3"">
      <Default>EF</Default><Debug>40</Debug><Debug>17</Debug>
      <SpecialMsg>A</SpecialMsg><Others>B</Others><Bypass>C</Bypass><Bypass>D</Bypass>
    </InsideID>
    <Check_InsideID UseDefault=""1"" ForceCheckFullID=""1"">
      <DebugMode>EF4017</DebugMode><DownloadMode>EF7017</DownloadMode>
    </Check_InsideID>
    <FinalAnd>0F</FinalAnd>
    <IDByte0AndValue>FF</IDByte0AndValue>
    <IDUnmatched_Msg><Enable>1</Enable><DebugMode>dbg</DebugMode><DownloadMode>dl</DownloadMode></IDUnmatched_Msg>
  </W25Q64>
</ChipList></ChipInfo>";

        /// <summary>
        /// Holds only empty CustomID, InsideID and Check_InsideID elements, so every attribute and
        /// child text is absent.
        /// </summary>
        const string BareElement = "<MX25L64><CustomID /><InsideID /><Check_InsideID /></MX25L64>";
        const string BareChip = "<ChipInfo><ChipList>" + BareElement + "</ChipList></ChipInfo>";

        /// <summary>
        /// Returns the path of a new temporary file holding xml, so each load reads its own copy.
        /// </summary>
        static string Write(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void LoadXmlData_ReadsEveryElementOfAChip()
        {
            var loader = new XMLFileLoad();
            loader.LoadXmlData(Write(FullChip));

            TorlariaXml chip = loader.xmlData["W25Q64"];
            Assert.Equal("W25Q64", chip.OutsideName);
            Assert.Equal("w25q64.tin", chip.tinFileName);
            Assert.Equal("W25Q64JV", chip.changeInto);
            Assert.Equal("EVB-2", chip.EVBoard);
            Assert.Equal("EF4017", chip.OriginalID);
            Assert.Equal(1, chip.IsCustom);
            // Numeric text is read as hex: MapNum "1A" gives 26, FinalAnd "0F" gives 15 and
            // IDByte0AndValue "FF" gives 255.
            Assert.Equal(26, chip.MapNum);
            Assert.Equal(new[] { "W25Q64FV", "W25Q64BV" }, chip.multiExternName);
            Assert.Equal(1, chip.IsExistInsideID);
            Assert.Equal(3, chip.IDErrSpecialMsgType);
            Assert.Equal(0xEF, chip.InsideID_Default);
            Assert.Equal(new[] { 0x40, 0x17 }, chip.InsideID_Debug);
            // Single letters are hex digits as well, so A, B, C and D become 10, 11, 12 and 13.
            Assert.Equal(new[] { 10 }, chip.InsideID_SpecailMsg);
            Assert.Equal(new[] { 11 }, chip.InsideID_Others);
            Assert.Equal(new[] { 12, 13 }, chip.InsideID_Bypass);
            Assert.Equal(1, chip.IsDefaultCheckID);
            Assert.Equal(1, chip.IsForceCheckFullID);
            Assert.Equal(new[] { "EF4017" }, chip.Check_DebugMode);
            Assert.Equal(new[] { "EF7017" }, chip.Check_DownloadMode);
            Assert.Equal(15, chip.FinalAnd);
            Assert.Equal(255, chip.IDByte0AndValue);
            Assert.Equal("dbg", chip.IDSpecialMsg_debug);
            Assert.Equal("dl", chip.IDSpecialMsg_download);
            Assert.Equal(1, chip.IsEnableIDUnmatchMsg);
        }

        [Fact]
        public void GetNodeValues_LoadsOnlyWhenNumIsBelowOne()
        {
            string path = Write(FullChip);
            IXMLFileLoad loader = new XMLFileLoad();

            // Nothing has been loaded yet, and num 1 does not load, so the lookup finds nothing.
            Assert.Null(loader.GetNodeValues("W25Q64", 1, path));
            ITorlariaXml chip = loader.GetNodeValues("W25Q64", 0, path);
            Assert.Equal("w25q64.tin", chip.tinFileName);
            // With num 1 the records from the last load are reused, so the very same object comes
            // back.
            Assert.Same(chip, loader.GetNodeValues("W25Q64", 1, path));
            Assert.Null(loader.GetNodeValues("W25Q128", 2, path));
            // num 0 reloads the file and builds new records.
            Assert.NotSame(chip, loader.GetNodeValues("W25Q64", 0, path));
            Assert.Equal("MX25L64", loader.GetNodeValues("MX25L64", 0, Write(BareChip)).OutsideName);
            // Loading BareChip replaced the earlier records, so W25Q64 is no longer found even in
            // the first file's data.
            Assert.Null(loader.GetNodeValues("W25Q64", 1, path));
        }

        [Fact]
        public void HexTextAndAbsentNodes()
        {
            Assert.Equal(26, "1A".ToInt());
            Assert.Equal(0, ((string)null).ToInt());
            // Null or whitespace text counts as 0, while text that is not hex throws.
            Assert.Equal(0, " ".ToInt());
            Assert.Throws<FormatException>(() => "G1".ToInt());
            // A missing node reads as an empty string instead of failing.
            Assert.Equal(string.Empty, ((XmlNode)null).GetValue());
            Assert.Equal(string.Empty, ((XmlNode)null).GetInnerText());
        }

        [Fact]
        public void LoadXmlData_AbsentOptionalPartsGiveDefaults()
        {
            var loader = new XMLFileLoad();
            loader.LoadXmlData(Write(BareChip));

            TorlariaXml chip = loader.xmlData["MX25L64"];
            Assert.Equal(string.Empty, chip.tinFileName);
            Assert.Equal(string.Empty, chip.OriginalID);
            Assert.Equal(0, chip.IsCustom);
            // Empty elements give empty strings, zeros and empty arrays, but a missing
            // MultiExternName leaves the list null.
            Assert.Null(chip.multiExternName);
            Assert.Equal(0, chip.InsideID_Default);
            Assert.Empty(chip.InsideID_Debug);
            Assert.Empty(chip.Check_DownloadMode);
            Assert.Equal(0, chip.FinalAnd);
            Assert.Equal(string.Empty, chip.IDSpecialMsg_debug);
            Assert.Equal(string.Empty, chip.IDSpecialMsg_download);
            Assert.Equal(0, chip.IsEnableIDUnmatchMsg);
        }

        [Fact]
        public void LoadXmlData_RejectsMissingChipListAndDuplicateNames()
        {
            Assert.Throws<InvalidOperationException>(
                () => new XMLFileLoad().LoadXmlData(Write("<ChipInfo><Other /></ChipInfo>")));
            // Appending a second MX25L64 element gives two chips with the same name.
            Assert.Throws<ArgumentException>(
                () => new XMLFileLoad().LoadXmlData(Write(BareChip.Replace("</ChipList>", BareElement + "</ChipList>"))));
        }
    }
}
