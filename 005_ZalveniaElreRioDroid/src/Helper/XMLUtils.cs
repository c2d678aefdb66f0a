/*
 * Returns the whole text of an asset file, opened through the current BaseActivity's asset
 * manager; the reader and stream are disposed after reading.
 */
using System.IO;
using Dorveza.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Helper
{
    public static class XMLUtils
    {
        public static string ReadXMLContent(string fileName)
        {
            string xmlStr = string.Empty;
            using (var input = new StreamReader(BaseActivity.Instance.Assets.Open(fileName)))
            {
                xmlStr = input.ReadToEnd();
            }

            return xmlStr;
        }
    }
}
