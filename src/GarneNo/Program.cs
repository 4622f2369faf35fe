/*
 * Rewrites the numeric suffix of the id in an AIR application descriptor, then starts the
 * executable beside it. Main reads the descriptor, takes the text between the first <id> and
 * </id>, and writes it back with the number advanced by GetNextId. Any failure, such as a suffix
 * that is not a number, ends in an error message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GarneNo
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                string applicationDescriptor = @".\REContainer\META-INF\AIR\application.xml";
                string applicationExecutable = @".\REContainer\RalvolixEnergy.exe";

                string applicationDescriptorContent = File.ReadAllText(applicationDescriptor);

                // The 4 skips past the characters of the opening tag itself.
                int startIdIndex = applicationDescriptorContent.IndexOf("<id>") + 4;
                int endIdIndex = applicationDescriptorContent.IndexOf("</id>");
                var currentApplicationId = applicationDescriptorContent.Substring(startIdIndex, endIdIndex - startIdIndex);
                int currentApplicationNumber;
                if (int.TryParse(currentApplicationId.Split('-').Last(), out currentApplicationNumber))
                {
                    // Only the part before the first hyphen is kept, so an id like a-b-3 becomes
                    // a-4.
                    applicationDescriptorContent = applicationDescriptorContent.Replace("<id>" + currentApplicationId + "</id>",
                        string.Format("<id>{0}-{1}</id>", currentApplicationId.Split('-').First(), GetNextId(currentApplicationNumber)));

                    File.WriteAllText(applicationDescriptor, applicationDescriptorContent);

                    Process.Start(applicationExecutable);
                }
                else
                {
                    throw new Exception("Unable to parse application instance id");
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Ralvolix Energy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        static int GetNextId(int id)
        {
            // Counts 0, 1, 2, 3, 4 and then wraps, so 4 gives 0, while a negative id just moves up
            // by one.
            return id < 4 ? (id + 1) : 0;
        }
    }
}
