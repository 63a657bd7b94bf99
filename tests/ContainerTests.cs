/*
 * Writes firmware and parameter containers, a content XML plus one entry per file, into a
 * temporary folder and reads them back through the zip classes, the XML serialization helper and
 * ZipHelper. The two static writers are shared with AppViewModelTests, which loads their files
 * into the upload view models. Missing files, non-zip files, a wrong password and a missing entry
 * are all expected to give null or false rather than throw. The assembly attribute turns off
 * parallel runs for every test class in the assembly, since tests there set process-wide state
 * such as the shared MainModel instance and the service locator provider.
 */
using System;
using System.IO;
using System.Linq;
using Custom.Core.Model.Xml;
using Custom.Core.Model.Zip;
using Welvirel.Eaf.Core.Helpers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mimeto.Tests
{
    public class ContainerTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps this class's folder apart from those of other test instances;
        /// Dispose deletes it with all its contents.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "MimetoTests_" + Guid.NewGuid().ToString("N"));

        public ContainerTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        /// <summary>
        /// Processor type and date are fixed, so read-back checks can compare them with literal
        /// values.
        /// </summary>
        internal static FirmwareInfo Firmware(string boardType, string version, string fileName)
        {
            return new FirmwareInfo { BoardType = boardType, ProcessorType = "ATmega2561", Version = version, Date = new DateTime(2016, 4, 7, 10, 30, 0), FileName = fileName };
        }

        /// <summary>
        /// A firmware container with two packages, each with a control and a display board file.
        /// </summary>
        internal static string WriteFirmwareContainer(string folder)
        {
            FirmwareContainer container = new FirmwareContainer { FirmwareContainerInfo = new FirmwareContainerInfo { Version = "2.1", ReleaseDate = new DateTime(2016, 4, 7) } };
            // Two packages with index 1 and 2; versions are built by concatenation, so package 2
            // gets control "00812" and display "00712", and files are named Control2.a90 and
            // Display2.a90.
            for (int index = 1; index <= 2; index++)
            {
                FirmwarePackage package = new FirmwarePackage { Index = index, Name = "Package" + index };
                package.FirmwareColl.Add(Firmware(FirmwareInfo.BOARDTYPE_CONTROL2, "0081" + index, "Control" + index + ".a90"));
                package.FirmwareColl.Add(Firmware(FirmwareInfo.BOARDTYPE_DISPLAY2, "0071" + index, "Display" + index + ".a90"));
                container.FirmwarePackageColl.Add(package);
            }
            FirmwareZip zip = new FirmwareZip { ContentXml = container };
            // One zip entry per firmware file, four in all, named after the file name in the XML
            // so the readers can find it.
            foreach (FirmwareInfo info in container.FirmwarePackageColl.SelectMany(p => p.FirmwareColl))
            {
                // The content is a fixed prefix, the version and a fixed last line, so each entry
                // differs and a check can tell which file it read: Control1.a90 gets ":10000000" +
                // "00811".
                zip.ContentFirmwareList.Add(new ZipHelper.ZipContent(info.FileName, ":10000000" + info.Version + "\r\n:00000001FF"));
            }
            string fileName = Path.Combine(folder, "Firmware.zip");
            // The assertion sits in the helper so that a failed write stops the calling test at
            // once instead of failing later on a missing file.
            Assert.True(zip.WriteToFile(fileName));
            return fileName;
        }

        [Fact]
        public void FirmwareContainerReadsBackWhatWasWritten()
        {
            string fileName = WriteFirmwareContainer(m_folder);

            // The static reader returns only the XML part as a container object.
            FirmwareContainer container = FirmwareZip.ReadFirmwareContainer(fileName);
            Assert.Equal("2.1", container.FirmwareContainerInfo.Version);
            Assert.Equal(new DateTime(2016, 4, 7), container.FirmwareContainerInfo.ReleaseDate);
            Assert.Equal(new[] { "Package1", "Package2" }, container.FirmwarePackageColl.Select(p => p.Name));
            Assert.Equal(new[] { 1, 2 }, container.FirmwarePackageColl.Select(p => p.Index));
            FirmwarePackage second = container.FirmwarePackageColl[1];
            // "00812" is "0081" plus index 2 from the writer.
            Assert.Equal("00812", second.ControlFirmware.Version);
            Assert.Equal("ATmega2561", second.ControlFirmware.ProcessorType);
            Assert.Equal(new DateTime(2016, 4, 7, 10, 30, 0), second.ControlFirmware.Date);
            Assert.Equal("Display2.a90", second.DisplayFirmware.FileName);
            // Display2.a90 holds ":10000000" followed by its version "00712" and the last line.
            Assert.Equal(":1000000000712\r\n:00000001FF", FirmwareZip.ReadFirmwareContent(fileName, second.DisplayFirmware.FileName));

            // The instance reader loads both the XML and every file entry: 2 packages times 2
            // boards gives 4 entries.
            FirmwareZip zip = new FirmwareZip();
            Assert.True(zip.ReadFromFile(fileName));
            Assert.Equal(2, zip.ContentXml.FirmwarePackageColl.Count);
            Assert.Equal(4, zip.ContentFirmwareList.Count);
            Assert.Equal(":1000000000811\r\n:00000001FF", zip.ContentFirmwareList.Single(c => c.Filename == "Control1.a90").ContentString);

            // This round trip goes through XML only, without a zip, to check how a package without
            // files is stored.
            FirmwareContainer withEmptyPackage = new FirmwareContainer();
            withEmptyPackage.FirmwarePackageColl.Add(new FirmwarePackage { Index = 1, Name = "Empty" });
            withEmptyPackage.FirmwarePackageColl.Add(second);
            FirmwareContainer readBack = new FirmwareContainer();
            Assert.True(SerializationHelper.DeserializeFromXmlContent(ref readBack, SerializationHelper.SerializeToXmlContent(withEmptyPackage)));
            // The empty package reads back with an empty collection, count 0 rather than a missing
            // one, and the second keeps both of its files.
            Assert.Equal(new[] { 0, 2 }, readBack.FirmwarePackageColl.Select(p => p.FirmwareColl.Count));
        }

        [Fact]
        public void FirmwareListFollowsTheBoardSelection()
        {
            FirmwarePackage package = FirmwareZip.ReadFirmwareContainer(WriteFirmwareContainer(m_folder)).FirmwarePackageColl[0];

            // No board gives an empty list; both boards give control before display, in the order
            // the files were added.
            Assert.Empty(package.GetFirmwareList(BoardSelectionEnum.None));
            Assert.Equal(new[] { "Control1.a90" }, package.GetFirmwareList(BoardSelectionEnum.ControlBoard).Select(f => f.FileName));
            Assert.Equal(new[] { "Display1.a90" }, package.GetFirmwareList(BoardSelectionEnum.DisplayBoard).Select(f => f.FileName));
            Assert.Equal(new[] { "Control1.a90", "Display1.a90" }, package.GetFirmwareList(BoardSelectionEnum.Both).Select(f => f.FileName));
        }

        [Fact]
        public void MissingFileOrNoZipGivesNull()
        {
            string noZip = Path.Combine(m_folder, "NoZip.zip");
            // Text with a .zip extension, so only its content marks it as no archive.
            File.WriteAllText(noZip, "this is no zip");

            // Each reader is expected to give null for a missing file and for a file that is not a
            // zip, and ReadFromFile to give false, instead of throwing.
            Assert.Null(FirmwareZip.ReadFirmwareContainer(Path.Combine(m_folder, "Missing.zip")));
            Assert.Null(FirmwareZip.ReadFirmwareContainer(noZip));
            Assert.Null(FirmwareZip.ReadFirmwareContent(noZip, "Control1.a90"));
            Assert.Null(ParameterZip.ReadParameterContainer(noZip));
            Assert.False(new FirmwareZip().ReadFromFile(noZip));
        }

        [Fact]
        public void WrongPasswordOrMissingEntryGivesNull()
        {
            string fileName = WriteFirmwareContainer(m_folder);

            // With a password other than the one the archive was written with, ZipHelper gives
            // null for a single entry and for all entries.
            Assert.Null(ZipHelper.GetContent(fileName, "wrong", "Control1.a90"));
            Assert.Null(ZipHelper.GetAllContents(fileName, "wrong"));
            // With a readable archive, an entry name that does not exist also gives null.
            Assert.Null(FirmwareZip.ReadFirmwareContent(fileName, "Missing.a90"));
        }

        /// <summary>
        /// A parameter container as the download writes it: one package with both boards' "All" sets.
        /// </summary>
        internal static string WriteParameterContainer(string folder)
        {
            ParameterContainer container = new ParameterContainer { ParameterContainerInfo = new ParameterContainerInfo { Version = "1.0", ReleaseDate = new DateTime(2016, 4, 7) } };
            // Index 1 and the name "Machine_All" are what the parameter view model test expects as
            // the single package.
            ParameterPackage package = new ParameterPackage { Index = 1, Name = "Machine_All" };
            package.ParameterColl.Add(new ParameterInfo { BoardType = ParameterInfo.BOARDTYPE_CONTROL2, ParameterSet = "All" });
            package.ParameterColl.Add(new ParameterInfo { BoardType = ParameterInfo.BOARDTYPE_DISPLAY2, ParameterSet = "All" });
            container.ParameterPackageColl.Add(package);
            ParameterZip zip = new ParameterZip { ContentXml = container };
            // Version and Date are set after the infos were added to the package; they are the
            // same objects the XML is written from, so the written XML carries these values.
            foreach (ParameterInfo info in package.ParameterColl)
            {
                info.Version = "00813";
                info.Date = DateTime.Today;
                // FileName is never assigned here, yet the read-back expects "AEQControl2_All" and
                // "AEQDisplay2_All", so the entry names come from the board type and parameter
                // set; both boards get the same reply text.
                zip.ContentParameterList.Add(new ZipHelper.ZipContent(info.FileName, "P01;12;\rOK;\r"));
            }
            string fileName = Path.Combine(folder, "Parameter.zip");
            Assert.True(zip.WriteToFile(fileName));
            return fileName;
        }

        [Fact]
        public void ParameterContainerAsTheDownloadWritesItReadsBack()
        {
            string fileName = WriteParameterContainer(m_folder);

            ParameterContainer read = ParameterZip.ReadParameterContainer(fileName);
            ParameterPackage readPackage = read.ParameterPackageColl.Single();
            Assert.Equal("Machine_All", readPackage.Name);
            Assert.Equal("AEQControl2_All", readPackage.ControlParameter.FileName);
            Assert.Equal("AEQDisplay2_All", readPackage.DisplayParameter.FileName);
            Assert.Equal("All", readPackage.DisplayParameter.ParameterSet);
            Assert.Equal("00813", readPackage.ControlParameter.Version);
            Assert.Equal(DateTime.Today, readPackage.ControlParameter.Date);
            // Choosing the control board keeps only the control set out of the package's two.
            Assert.Equal(new[] { "AEQControl2_All" }, readPackage.GetParameterList(BoardSelectionEnum.ControlBoard).Select(p => p.FileName));
            // Entries are looked up by the derived file name, and the stored text comes back
            // unchanged.
            Assert.Equal("P01;12;\rOK;\r", ParameterZip.ReadParameterContent(fileName, "AEQDisplay2_All"));

            // A board that was not found leaves its package empty, written as a self-closing element.
            ParameterContainer withEmptyPackage = new ParameterContainer();
            // A package with an index and name but no parameter infos.
            withEmptyPackage.ParameterPackageColl.Add(new ParameterPackage { Index = 1, Name = "Machine_Custom" });
            withEmptyPackage.ParameterPackageColl.Add(readPackage);
            ParameterContainer readBack = new ParameterContainer();
            Assert.True(SerializationHelper.DeserializeFromXmlContent(ref readBack, SerializationHelper.SerializeToXmlContent(withEmptyPackage)));
            // The empty package reads back with count 0 and the full one with both boards' sets.
            Assert.Equal(new[] { 0, 2 }, readBack.ParameterPackageColl.Select(p => p.ParameterColl.Count));
        }
    }
}
