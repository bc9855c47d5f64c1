/*
 * Declares the COM dispatch interface for one chip entry read from the ChipInfo XML file. The
 * fixed DispIds are the member IDs that late-bound callers bind to, so renumbering or reusing one
 * changes what existing callers reach. TorlariaXml implements it, and XMLFileLoad.GetNodeValues
 * hands out its entries through it. Every int member is parsed from hex text, so a value written
 * "1A" arrives as 26 and missing text arrives as 0.
 */
using System.Runtime.InteropServices;

namespace GalleRen
{
    [ComVisible(true)]
    [Guid("3B121DBF-E65E-4597-B989-3456E59E6182")]
    public interface ITorlariaXml
    {
        [DispId(1)]
        string OutsideName { get; set; }                 //XML选项里的名字
        [DispId(2)]
        string tinFileName { get; set; }                 //XML里面的TinFileName值
        [DispId(3)]
        string changeInto { get; set; }                  //XML里面的ChangeInto值
        [DispId(4)]
        string EVBoard { get; set; }                     //XML里面的EvBoard值
        [DispId(5)]
        string OriginalID { get; set; }                  //XML里面的CustomID值
        [DispId(6)]
        int IsCustom { get; set; }                       //XML里面的CustomID是否启用
        /// <summary>
        /// Hex-parsed like the other ints, so MapNum="10" yields 16, not 10.
        /// </summary>
        [DispId(7)]
        int MapNum { get; set; }                         //XML里面的MapNum值
        /// <summary>
        /// Stays null when the entry has no MultiExternName element; otherwise holds the inner text
        /// of each Item child in document order.
        /// </summary>
        [DispId(8)]
        string[] multiExternName { get; set; }           //XML里面的各个ExternName值
        [DispId(9)]
        int IsExistInsideID { get; set; }                //XML里面的InsideID是否启用（若启用则必须得有ID，反之为没有ID）
        [DispId(10)]
        int IDErrSpecialMsgType { get; set; }            //XML里面的IDErrSpecialMsgType值
        [DispId(11)]
        int InsideID_Default { get; set; }               //XML里面的Default中的值
        /// <summary>
        /// These four InsideID arrays are empty, not null, when InsideID has no child of that name,
        /// and they hold one value per matching child.
        /// </summary>
        [DispId(12)]
        int[] InsideID_Debug { get; set; }               //XML里面的Debug中的值
        [DispId(13)]
        int[] InsideID_SpecailMsg { get; set; }          //XML里面的SpecialMsg中的值
        [DispId(14)]
        int[] InsideID_Others { get; set; }              //XML里面的Others中的值
        [DispId(15)]
        int[] InsideID_Bypass { get; set; }              //XML里面的Bypass中的值
        [DispId(16)]
        int IsDefaultCheckID { get; set; }               //XML里面的UseDefault值
        [DispId(17)]
        int IsForceCheckFullID { get; set; }             //XML里面的ForceCheckFullID值
        [DispId(18)]
        int FinalAnd { get; set; }                       //XML里面的FinalAnd值
        [DispId(19)]
        int IDByte0AndValue { get; set; }                //XML里面的IDByte0AndValue值
        [DispId(20)]
        string[] Check_DebugMode { get; set; }           //XML里面的Check_InsideID中的DebugMode值
        [DispId(21)]
        string[] Check_DownloadMode { get; set; }        //XML里面的Check_InsideID中的DownloadMode值
        [DispId(22)]
        string IDSpecialMsg_debug { get; set; }            //XML里面的IDUnmatched_Msg中的DebugMode值
        [DispId(23)]
        string IDSpecialMsg_download { get; set; }         //XML里面的IDUnmatched_Msg中的DownloadMode值
        /// <summary>
        /// Stays 0, with both messages empty, when the entry has no IDUnmatched_Msg element.
        /// </summary>
        [DispId(24)]
        int IsEnableIDUnmatchMsg { get; set; }           //XML里面的IDUnmatched_Msg中的DebugMode和DownloadMode是否同时启用
    }
}
