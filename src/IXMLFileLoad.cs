/*
 * COM entry point that loads a chip list file and returns one chip entry by name.
 */
using System.Runtime.InteropServices;

namespace GalleRen
{
    [ComVisible(true)]
    [Guid("4CB4DDD7-6DDD-43BD-8E2B-6E72E2CDD79C")]
    public interface IXMLFileLoad
    {
        [DispId(1)]
        ITorlariaXml GetNodeValues(string NodeName, int num, string XmlPath);
    }
}
