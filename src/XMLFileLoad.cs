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
        public Dictionary<string, TorlariaXml> xmlData { get; set; } = new Dictionary<string, TorlariaXml>(); 
        public TorlariaXml xmlNodeData;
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

            // First() throws InvalidOperationException if ChipInfo has no ChipList child.
            var data1 = xml.SelectSingleNode("ChipInfo").ChildNodes.Cast<XmlNode>().First(x => x.Name == "ChipList");

            xmlData.Clear();
            /*多个ChipList节点，在这里进行每个不同的芯片选项的要素加载*/
            foreach (XmlNode item in data1.ChildNodes)
            {
                TorlariaXml node1 = new TorlariaXml();

                node1.OutsideName = item.Name;
                node1.tinFileName = item["TinFileName"].GetInnerText();
                node1.changeInto = item["ChangeInto"].GetInnerText();
                node1.EVBoard = item["EvBoard"].GetInnerText();

                XmlNode customID = item["CustomID"];
                node1.OriginalID = customID.Attributes["OriginalID"].GetValue();
                node1.IsCustom = customID.Attributes["Enable"].GetValue().ToInt();
                node1.MapNum = customID.Attributes["MapNum"].GetValue().ToInt();

                var ExternName = item["MultiExternName"];
                if (ExternName != null)
                    node1.multiExternName = ExternName.ChildNodes.Cast<XmlNode>().Where(x => x.Name == "Item").Select(x => x.GetInnerText()).ToArray();

                /*InsideID相关解析*/
                var InsideID = item["InsideID"];
                var InsideID_list = InsideID.ChildNodes.Cast<XmlNode>();
                node1.IsExistInsideID = InsideID.Attributes["IsExist"].GetValue().ToInt();
                node1.IDErrSpecialMsgType = InsideID.Attributes["IDErrSpecialMsgType"].GetValue().ToInt();                
                // FirstOrDefault may yield null; GetInnerText turns that into an empty string and
                // ToInt turns that into 0.
                node1.InsideID_Default = InsideID_list.FirstOrDefault(x => x.Name == "Default").GetInnerText().ToInt();
                node1.InsideID_Debug = InsideID_list.Where(x => x.Name == "Debug").Select(x => x.GetInnerText().ToInt()).ToArray();
                node1.InsideID_SpecailMsg = InsideID_list.Where(x => x.Name == "SpecialMsg").Select(x => x.GetInnerText().ToInt()).ToArray();
                node1.InsideID_Others = InsideID_list.Where(x => x.Name == "Others").Select(x => x.GetInnerText().ToInt()).ToArray();
                node1.InsideID_Bypass = InsideID_list.Where(x => x.Name == "Bypass").Select(x => x.GetInnerText().ToInt()).ToArray();

                /*InsideID的检测相关参数解析*/
                var Check_InsideID = item["Check_InsideID"];
                var Check_InsideID_list = Check_InsideID.ChildNodes.Cast<XmlNode>();
                node1.IsDefaultCheckID = Check_InsideID.Attributes["UseDefault"].GetValue().ToInt();
                node1.IsForceCheckFullID = Check_InsideID.Attributes["ForceCheckFullID"].GetValue().ToInt();
                node1.Check_DebugMode = Check_InsideID_list.Where(x => x.Name == "DebugMode").Select(x => x.GetInnerText()).ToArray();
                node1.Check_DownloadMode = Check_InsideID_list.Where(x => x.Name == "DownloadMode").Select(x => x.GetInnerText()).ToArray();                
                // Hex text, so for example "FF" becomes 255.
                node1.FinalAnd = item["FinalAnd"].GetInnerText().ToInt();
                node1.IDByte0AndValue = item["IDByte0AndValue"].GetInnerText().ToInt();

                /*ID匹配不通过打印信息解析*/
                var IDUnmatched_Msg = item["IDUnmatched_Msg"];
                // IDUnmatched_Msg is optional; without it the message fields keep their empty
                // defaults and IsEnableIDUnmatchMsg stays 0.
                if(IDUnmatched_Msg != null)
                {
                    var IDUnmatched_Msg_list = IDUnmatched_Msg.ChildNodes.Cast<XmlNode>();
                    node1.IDSpecialMsg_debug = IDUnmatched_Msg_list.FirstOrDefault(x => x.Name == "DebugMode").GetInnerText();
                    node1.IDSpecialMsg_download = IDUnmatched_Msg_list.FirstOrDefault(x => x.Name == "DownloadMode").GetInnerText();
                    node1.IsEnableIDUnmatchMsg = IDUnmatched_Msg_list.FirstOrDefault(x => x.Name == "Enable").GetInnerText().ToInt();
                }

                // Dictionary.Add throws ArgumentException on a duplicate key, so two ChipList
                // children with the same element name abort the load partway through.
                xmlData.Add(item.Name, node1);
            }
        }

        /// <summary>
        /// A num below 1 triggers a file load before the lookup. An unknown NodeName makes
        /// TryGetValue set xmlNodeData to null, and that null goes back to the COM caller.
        /// </summary>
        public ITorlariaXml GetNodeValues(string NodeName, int num, string XmlPath)
        {
            if (num < 1)
                LoadXmlData(XmlPath);
            if (NowNodeName != NodeName)
                xmlData.TryGetValue(NodeName, out xmlNodeData);
            return xmlNodeData;
        }
    }

    public static class stringExtendInt
    {
        /// <summary>
        /// Parses base-16 text, so "1A" gives 26. Null or whitespace gives 0, and non-hex text
        /// throws FormatException.
        /// </summary>
        public static int ToInt(this string str1)
        {
            if (string.IsNullOrWhiteSpace(str1))
                return 0;
            return Convert.ToInt32(str1, 16);
        }

        /// <summary>
        /// Null-tolerant wrapper so absent attributes read as an empty string instead of throwing.
        /// </summary>
        public static string GetValue(this XmlNode node1)
        {
            if (node1 == null)
                return string.Empty;
            return node1.Value;
        }

        /// <summary>
        /// Null-tolerant wrapper so absent elements read as an empty string instead of throwing.
        /// </summary>
        public static string GetInnerText(this XmlNode node1)
        {
            if(node1 == null)
                return string.Empty;
            return node1.InnerText;
        }
    }
}
