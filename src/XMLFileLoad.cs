/*
 * Reads the ChipList section of a ChipInfo XML file into a dictionary of per-chip settings and
 * hands single entries to COM callers. LoadXmlData parses the whole file into xmlData.
 * GetNodeValues reloads only when num is below 1, so a caller passes 0 first and a positive count
 * afterwards to reuse the cache. The static helpers turn absent nodes into empty strings and read
 * numbers as hexadecimal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace GalleRen
{
    /// <summary>
    /// 加载XML文件
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B9756D59-7E2F-4666-81AF-22293283F9E8")]
    public class XMLFileLoad : IXMLFileLoad
    {
        /// <summary>
        /// Keyed by each chip element's name, so a repeated name among the ChipList children makes
        /// Add throw ArgumentException partway through a load.
        /// </summary>
        public Dictionary<string, TorlariaXml> xmlData { get; set; } = new Dictionary<string, TorlariaXml>(); 
        /// <summary>
        /// Holds the entry returned by the latest GetNodeValues call. It is the same object stored
        /// in xmlData, so changes made through it show up in later lookups.
        /// </summary>
        public TorlariaXml xmlNodeData;
        /// <summary>
        /// When it equals the requested name, GetNodeValues skips the lookup and returns
        /// xmlNodeData unchanged.
        /// </summary>
        public string NowNodeName { get; set; }

        /// <summary>
        /// Parses every child of ChipInfo/ChipList into xmlData, keyed by the element name, in place
        /// of what an earlier load put there. Missing
        /// TinFileName, ChangeInto or EvBoard children and missing attributes become empty strings
        /// or 0. Missing CustomID, InsideID or Check_InsideID elements throw
        /// NullReferenceException.
        /// </summary>
        public void LoadXmlData(string xmlFilePath)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(xmlFilePath);

            // Needs a root element named ChipInfo with a direct ChipList child. Without the root
            // this throws NullReferenceException; without the child, First throws
            // InvalidOperationException.
            var chipList = xml.SelectSingleNode("ChipInfo").ChildNodes.Cast<XmlNode>().First(x => x.Name == "ChipList");

            // Cleared only after loading and finding ChipList succeeded, so a bad path keeps the
            // earlier data, while a failure inside the loop leaves the data partly filled.
            xmlData.Clear();
            /*多个ChipList节点，在这里进行每个不同的芯片选项的要素加载*/
            foreach (XmlNode item in chipList.ChildNodes)
            {
                TorlariaXml chip = new TorlariaXml();

                chip.OutsideName = item.Name;
                // The indexer gives the first child element of that name or null, and GetInnerText
                // maps null to an empty string.
                chip.tinFileName = item["TinFileName"].GetInnerText();
                chip.changeInto = item["ChangeInto"].GetInnerText();
                chip.EVBoard = item["EvBoard"].GetInnerText();

                // CustomID is required; a missing attribute reads as empty, and ToInt turns that
                // into 0.
                XmlNode customID = item["CustomID"];
                chip.OriginalID = customID.Attributes["OriginalID"].GetValue();
                chip.IsCustom = customID.Attributes["Enable"].GetValue().ToInt();
                chip.MapNum = customID.Attributes["MapNum"].GetValue().ToInt();

                var ExternName = item["MultiExternName"];
                if (ExternName != null)
                    chip.multiExternName = ExternName.ChildNodes.Cast<XmlNode>().Where(x => x.Name == "Item").Select(x => x.GetInnerText()).ToArray();

                /*InsideID相关解析*/
                var InsideID = item["InsideID"];
                var InsideID_list = InsideID.ChildNodes.Cast<XmlNode>();
                chip.IsExistInsideID = InsideID.Attributes["IsExist"].GetValue().ToInt();
                chip.IDErrSpecialMsgType = InsideID.Attributes["IDErrSpecialMsgType"].GetValue().ToInt();                
                // FirstOrDefault gives null when there is no Default child, and that becomes 0
                // here.
                chip.InsideID_Default = InsideID_list.FirstOrDefault(x => x.Name == "Default").GetInnerText().ToInt();
                // Each matching child adds one value, e.g. <Debug>A</Debug><Debug>1F</Debug> gives
                // {10, 31}.
                chip.InsideID_Debug = InsideID_list.Where(x => x.Name == "Debug").Select(x => x.GetInnerText().ToInt()).ToArray();
                chip.InsideID_SpecailMsg = InsideID_list.Where(x => x.Name == "SpecialMsg").Select(x => x.GetInnerText().ToInt()).ToArray();
                chip.InsideID_Others = InsideID_list.Where(x => x.Name == "Others").Select(x => x.GetInnerText().ToInt()).ToArray();
                chip.InsideID_Bypass = InsideID_list.Where(x => x.Name == "Bypass").Select(x => x.GetInnerText().ToInt()).ToArray();

                /*InsideID的检测相关参数解析*/
                var Check_InsideID = item["Check_InsideID"];
                var Check_InsideID_list = Check_InsideID.ChildNodes.Cast<XmlNode>();
                chip.IsDefaultCheckID = Check_InsideID.Attributes["UseDefault"].GetValue().ToInt();
                chip.IsForceCheckFullID = Check_InsideID.Attributes["ForceCheckFullID"].GetValue().ToInt();
                chip.Check_DebugMode = Check_InsideID_list.Where(x => x.Name == "DebugMode").Select(x => x.GetInnerText()).ToArray();
                chip.Check_DownloadMode = Check_InsideID_list.Where(x => x.Name == "DownloadMode").Select(x => x.GetInnerText()).ToArray();                
                // FinalAnd and IDByte0AndValue are read from the chip element itself, not from
                // Check_InsideID.
                chip.FinalAnd = item["FinalAnd"].GetInnerText().ToInt();
                chip.IDByte0AndValue = item["IDByte0AndValue"].GetInnerText().ToInt();

                /*ID匹配不通过打印信息解析*/
                var IDUnmatched_Msg = item["IDUnmatched_Msg"];
                // Optional: without it, both messages keep their empty-string initial values.
                if(IDUnmatched_Msg != null)
                {
                    var IDUnmatched_Msg_list = IDUnmatched_Msg.ChildNodes.Cast<XmlNode>();
                    chip.IDSpecialMsg_debug = IDUnmatched_Msg_list.FirstOrDefault(x => x.Name == "DebugMode").GetInnerText();
                    chip.IDSpecialMsg_download = IDUnmatched_Msg_list.FirstOrDefault(x => x.Name == "DownloadMode").GetInnerText();
                    chip.IsEnableIDUnmatchMsg = IDUnmatched_Msg_list.FirstOrDefault(x => x.Name == "Enable").GetInnerText().ToInt();
                }

                xmlData.Add(item.Name, chip);
            }
        }

        public ITorlariaXml GetNodeValues(string NodeName, int num, string XmlPath)
        {
            // XmlPath is used only when num is 0 or less; otherwise the earlier dictionary is
            // used, which is empty if no load has run.
            if (num < 1)
                LoadXmlData(XmlPath);
            // On an unknown name, TryGetValue sets xmlNodeData to null, so the caller receives
            // null.
            if (NowNodeName != NodeName)
                xmlData.TryGetValue(NodeName, out xmlNodeData);
            return xmlNodeData;
        }
    }

    public static class stringExtendInt
    {
        /// <summary>
        /// Parses text as hexadecimal, so "FF" gives 255 and "FFFFFFFF" wraps to -1. Null, empty or
        /// whitespace text gives 0, and text that is not hex throws FormatException.
        /// </summary>
        public static int ToInt(this string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return 0;
            return Convert.ToInt32(text, 16);
        }

        /// <summary>
        /// Gives an attribute's Value, or an empty string when the attribute lookup returned null.
        /// </summary>
        public static string GetValue(this XmlNode node)
        {
            if (node == null)
                return string.Empty;
            return node.Value;
        }

        /// <summary>
        /// InnerText joins all descendant text, so nested markup is flattened into one string.
        /// </summary>
        public static string GetInnerText(this XmlNode node)
        {
            if(node == null)
                return string.Empty;
            return node.InnerText;
        }
    }
}
