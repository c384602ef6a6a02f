/*
 * Round-trip tests for the lower layers: the crypto serializer and its helpers, the data package
 * with its hash, the password key service, password-protected zip archives and the exam-material
 * creator. Each test writes data through one part and reads it back through the same part, and
 * where it makes sense also checks that wrong or changed input is refused. All tests share one
 * CryptoSerializerEge created per test instance. The password key test also sets the global
 * ServiceLocator to a locator that returns that serializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CommonServiceLocator;
using Data.Transfer.Enities;
using Evvetia.Compress;
using Evvetia.Compress.Exceptions;
using Evvetia.Compress.Items;
using Evvetia.Compress.Outputs;
using Evvetia.Compress.Sources;
using Evvetia.Creator;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems;
using Evvetia.Crypto.PasswordKeyServices;
using Evvetia.Crypto.PasswordKeyServices.Execptions;
using Evvetia.Entities.Entity;
using Evvetia.Extension;
using Evvetia.ProtocolEntities.Acts;
using Evvetia.Serializer.Extensions;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.ToFuture;
using Evvetia.ValidationMessage.Enums;
using Xunit;

namespace Evvetia.Tests
{
    public class LowerPartsTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own serializer.
        /// </summary>
        private readonly IBSerializer _serializer = new CryptoSerializerEge();

        [Fact]
        public void DerivedActReadBackThroughItsBase()
        {
            // Serialized as the base ActReport. Reading back as the base must still give the
            // derived ActVoiceReport with its fields.
            var bytes = _serializer.Serialize<ActReport>(new ActVoiceReport { RegionCode = 77, FullPackageFileName = "full.rar", Place = "003" });

            var act = Assert.IsType<ActVoiceReport>(_serializer.Deserialize<ActReport>(bytes));

            Assert.Equal(77, act.RegionCode);
            Assert.Equal("full.rar", act.FullPackageFileName);
            Assert.Equal("003", act.Place);
        }

        [Fact]
        public void DataPackageReadBackAndTamperedOneRefused()
        {
            // The package serializer uses the shared crypto serializer underneath.
            var packageSerialiser = new DataPackageSerialiser(_serializer);
            var package = new DataPackage { RegionCode = 50, SubjectCode = 29, ExamDate = "2030.12.31" };
            package.DataPackageItem = new List<DataPackageItem> { new VoicePackageItem { FileName = "50-29", Data = new byte[] { 1, 2, 3 } } };
            package.Auditorium.Add(new VoiceAuditoryPackage { AuditoryCode = 12, WorksCount = 2 });

            using (var stream = new MemoryStream())
            {
                packageSerialiser.Serialize(package, stream);
                Assert.True(packageSerialiser.CheckHash(stream));

                var read = packageSerialiser.Deserialize(stream);
                Assert.Equal(50, read.RegionCode);
                Assert.Equal(new byte[] { 1, 2, 3 }, Assert.IsType<VoicePackageItem>(read.DataPackageItem.Single()).Data);
                Assert.Equal(2, Assert.IsType<VoiceAuditoryPackage>(read.Auditorium.Single()).WorksCount);

                // The last byte is overwritten, so the content no longer matches the hash stored
                // with it.
                stream.Position = stream.Length - 1;
                stream.WriteByte(0xFF);
                Assert.False(packageSerialiser.CheckHash(stream));
            }
        }

        /// <summary>
        /// The serializer's helpers: JSON written into the caller's stream leaves it open, the
        /// formatter decrypts from the position given, and a switch case runs only on its condition
        /// </summary>
        [Fact]
        public void SerializerHelpersKeepTheStreamReadFromThePositionAndTestTheCondition()
        {
            // The cast reaches the JSON helpers on the base class.
            var serializer = (CryptoSerializerBase)_serializer;
            using (var stream = new MemoryStream())
            {
                // The stream must stay usable after SerializeJson; the position is reset to 0
                // before reading back.
                serializer.SerializeJson(new[] { 1, 2 }, stream);
                stream.Position = 0;
                Assert.Equal(new[] { 1, 2 }, serializer.DeserializeJson<int[]>(stream));
            }

            var formatter = new Evvetia.Serializer.Serializer.SerializeFormatters.SerializeFormatterEge();
            // One leading byte 7 is put before the ciphertext. Decrypt from offset 1 must skip it.
            using (var stream = new MemoryStream(new byte[] { 7 }.Concat(formatter.Encrypt("text")).ToArray()))
                Assert.Equal("text", Encoding.UTF8.GetString(formatter.Decrypt(stream, 1)));

            var taken = new List<string>();
            // With value 5 the first case's condition x > 10 fails. Only the second, unconditional
            // case adds to the list.
            new Switch(typeof(int), 5)
                .Case<int>(x => x > 10, x => taken.Add("large"), o => { })
                .Case<int>(x => taken.Add("any"), o => { });
            Assert.Equal(new[] { "any" }, taken);
        }

        [Fact]
        public void PasswordKeyDecodedForItsSubjectAndRefusedOtherwise()
        {
            // KeyPasswordService gets the serializer through the global locator, which returns it
            // for any type.
            ServiceLocator.SetLocatorProvider(() => new SingleServiceLocator(_serializer));
            // The key text: the letter П, the compressed subject 29, fifteen letters, then a
            // compressed 1234567. It is encoded below in code page 1251.
            var text = "П" + DigitCompress.Compress(29, false) + "АБВГДЕЖЗИКЛМНОП" + DigitCompress.Compress(1234567);
            var key = _serializer.Serialize(new[] { new PasswordExchange { PassWord = Encoding.GetEncoding(1251).GetBytes(text) } });
            var service = new KeyPasswordService();
            byte[] loaded = null;
            service.OnCheckKeyPassword += (bytes, name) => loaded = bytes;

            // With subject 29 the key loads, and the event gets the very same array that was
            // passed in.
            Assert.Equal(ValidatorMessageTypes.Success, service.LoadKey(key, "key.dat", 29));
            Assert.Same(key, loaded);

            // With subject 30 the result is a subject mismatch. The bytes the event got last now
            // start with the Int32 -1.
            Assert.Equal(ValidatorMessageTypes.DevicePasswordSubjectNotMatch, service.LoadKey(key, "key.dat", 30));
            Assert.Equal(-1, BitConverter.ToInt32(loaded, 0));

            // Bytes that are not a key throw, and the exception carries DevicePasswordInvalid.
            var error = Assert.Throws<KeyPasswordLoadException>(() => service.LoadKey(new byte[] { 1, 2, 3 }, "bad.dat", 29));
            Assert.Equal(ValidatorMessageTypes.DevicePasswordInvalid, error.ValidatorMessage);
        }

        [Fact]
        public void PasswordZipRoundTripAndWrongPasswordRefused()
        {
            // A random temp folder. The zip is written beside it and not inside it, so it is not
            // part of the source being packed.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            try
            {
                File.WriteAllText(Path.Combine(folder.FullName, "answer.txt"), "ответ");
                var zip = Path.Combine(folder.FullName, "..", folder.Name + ".zip");
                Assert.True(CompressFiles.ZipCompress(new CompressArgument
                {
                    InputSource = new DirectorySourceInput(folder.FullName),
                    Output = new FileOutput(zip),
                    Password = "secret"
                }));

                // Unpacking with the right password gives the single file with its UTF-8 text.
                var file = CompressFiles.ZipDeCompress(new DecompressArgument { Source = new ZipFileSource(zip), Password = "secret" }).Single();
                Assert.Equal("ответ", Encoding.UTF8.GetString(file.File));

                Assert.Throws<BadPasswordException>(() =>
                    CompressFiles.ZipDeCompress(new DecompressArgument { Source = new ZipFileSource(zip), Password = "wrong" }));
                // The zip is deleted inside try; the folder itself is deleted in finally.
                File.Delete(zip);
            }
            finally
            {
                folder.Delete(true);
            }
        }

        [Fact]
        public void EvvetiaWrittenByCreatorReadBack()
        {
            // EvvetiaCreator wraps CryptoEvvetiaCreator, and both use the shared serializer.
            var creator = new EvvetiaCreator(new CryptoEvvetiaCreator(_serializer), _serializer);
            var date = new DateTime(2030, 12, 31);
            using (var stream = new MemoryStream())
            {
                creator.CreateEvvetia(new byte[] { 37, 80, 68, 70 }, Encoding.UTF8.GetBytes("<metadata/>"),
                    new[] { new VoiceEvvetiaRegistration { RegistrationNumber = "1234567", Variant = 301 } }, 29, 50, date, 301, stream,
                    new[] { new VoiceEvvetiaWav { Name = "task1", Data = new byte[] { 9 } } });

                // Reads from a copy of the whole stream, so the position left by the write does
                // not matter.
                var item = creator.ReadEvvetia(stream.ToArray());

                Assert.Equal(new byte[] { 37, 80, 68, 70 }, item.PdfEvvetia);
                Assert.Equal("<metadata/>", Encoding.UTF8.GetString(item.Metadata));
                Assert.Equal("1234567", item.RegistrationNumbers.Single().RegistrationNumber);
                Assert.Equal("task1", item.VoiceEvvetiaWav.Single().Name);
                Assert.Equal(29, item.SubjectCode);
                Assert.Equal(50, item.Region);
                Assert.Equal(date, item.ExamDate);
                Assert.Equal(301, item.VariantCode);
            }
        }

        /// <summary>
        /// Returns the one object it holds for every type and key.
        /// </summary>
        private class SingleServiceLocator : ServiceLocatorImplBase
        {
            private readonly object _service;

            public SingleServiceLocator(object service) => _service = service;

            protected override object DoGetInstance(Type serviceType, string key) => _service;

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => new[] { _service };
        }
    }
}
