using System.Runtime.InteropServices;

namespace GalleRen
{
    /// <summary>
    /// COM class exposing one ChipList entry; the DispIds on ITorlariaXml fix its late-bound member
    /// IDs, so members added here must also go on that interface to reach COM callers.
    /// </summary>
    [ComVisible(true)]
    [Guid("4579D3D3-D93F-4270-A720-D65786D4C678")]
    public class TorlariaXml : ITorlariaXml
    {
        public string OutsideName { get; set; }                 //XML选项里的名字
        public string tinFileName { get; set; }                 //XML里面的TinFileName值
        public string changeInto { get; set; }                  //XML里面的ChangeInto值
        public string EVBoard { get; set; }                     //XML里面的EvBoard值
        public string OriginalID { get; set; }                  //XML里面的CustomID值
        /// <summary>
        /// Parsed as hex by ToInt, so "1" means enabled; an absent attribute gives 0.
        /// </summary>
        public int IsCustom { get; set; }                       //XML里面的CustomID是否启用
        public int MapNum { get; set; }                         //XML里面的MapNum值
        /// <summary>
        /// Stays null when the entry has no MultiExternName element, unlike the empty string the
        /// other text fields get.
        /// </summary>
        public string[] multiExternName { get; set; }           //XML里面的各个ExternName值
        public  int IsExistInsideID{ get; set; }                //XML里面的InsideID是否启用（若启用则必须得有ID，反之为没有ID）
        public int IDErrSpecialMsgType { get; set; }            //XML里面的IDErrSpecialMsgType值
        public int InsideID_Default { get; set; }               //XML里面的Default中的值
        /// <summary>
        /// Holds one value per Debug element in document order; this is empty, not null, when there
        /// are none.
        /// </summary>
        public int[] InsideID_Debug { get; set; }               //XML里面的Debug中的值
        public int[] InsideID_SpecailMsg { get; set; }          //XML里面的SpecialMsg中的值
        public int[] InsideID_Others { get; set; }              //XML里面的Others中的值
        public int[] InsideID_Bypass { get; set; }              //XML里面的Bypass中的值
        public int IsDefaultCheckID { get; set; }               //XML里面的UseDefault值
        public int IsForceCheckFullID { get; set; }             //XML里面的ForceCheckFullID值
        public int FinalAnd { get; set; }                       //XML里面的FinalAnd值
        public int IDByte0AndValue { get; set; }                //XML里面的IDByte0AndValue值
        public string[] Check_DebugMode { get; set; }           //XML里面的Check_InsideID中的DebugMode值
        public string[] Check_DownloadMode { get; set; }        //XML里面的Check_InsideID中的DownloadMode值
        /// <summary>
        /// Defaults to empty so COM callers get a string, not null, when IDUnmatched_Msg is absent.
        /// </summary>
        public string IDSpecialMsg_debug { get; set; } = string.Empty;        //XML里面的IDUnmatched_Msg中的DebugMode值
        public string IDSpecialMsg_download { get; set; } = string.Empty;     //XML里面的IDUnmatched_Msg中的DownloadMode值
        public int IsEnableIDUnmatchMsg { get; set; }           //XML里面的IDUnmatched_Msg中的DebugMode和DownloadMode是否同时启用
    }
}
