using System.IO;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("LIS.Tests.TestHostFiles", "LIS.Tests")]

namespace LIS.Tests
{
    // The code reads some files beside the running program (Application.StartupPath), here the SDK's test
    // host folder, which holds nothing of a new machine: they are copied there from bin/ before any test runs.
    public class TestHostFiles : XunitTestFramework
    {
        public TestHostFiles(IMessageSink sink) : base(sink)
        {
            string bin = Path.GetDirectoryName(typeof(TestHostFiles).Assembly.Location);
            string config = Path.Combine(Application.StartupPath, "Config");
            Directory.CreateDirectory(config);
            foreach (string file in new[] { "Unit.XML", "MaxDispInfoForPic.xml" })
                File.Copy(Path.Combine(bin, "Config", file), Path.Combine(config, file), true);
            // The template designer's window reads its settings, library and business objects there too.
            foreach (string dir in new[] { "ConfigFile", "TemplateLib", "BusinessObj" })
                foreach (string file in Directory.GetFiles(Path.Combine(bin, dir), "*", SearchOption.AllDirectories))
                {
                    string target = Path.Combine(Application.StartupPath, file.Substring(bin.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
        }
    }
}
