// Stand-in support: reads the machine that the stand-ins pretend to be, from stubs/machine.json
// (copied next to the built program) or from the file named by the STUB_MACHINE environment variable.
using System;
using System.IO;
using System.Text.Json;

namespace Stubs
{
    internal static class Machine
    {
        /// <summary>
        /// Reads the file afresh at each call, so that a change to it shows at the next read.
        /// </summary>
        public static JsonElement Read()
        {
            string path = Environment.GetEnvironmentVariable("STUB_MACHINE");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppContext.BaseDirectory, "machine.json");
            }

            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                return document.RootElement.Clone();
            }
        }
    }
}
