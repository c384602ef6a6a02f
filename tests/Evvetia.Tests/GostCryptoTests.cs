/*
 * Exercises the GOST crypto service against containers kept in a temporary token folder made anew
 * for each test instance. The constructor builds three containers, each with its own PIN, through
 * an external tool, then publishes the folder in an environment variable. Dispose deletes the
 * folder. Tests open containers through Open, which asserts that the PIN is accepted.
 * MakeContainer and Container are internal, so the program tests build their tokens the same way.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Evvetia.Crypto.Gost;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.Interfaces.Exceptions;
using Xunit;

namespace Evvetia.Tests
{
    /// <summary>
    /// The crypto part on the stand-in token, made for each test by the stand-in's container tool.
    /// </summary>
    [Collection("Crypto token")]
    public class GostCryptoTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each test's containers apart from every other test's.
        /// </summary>
        private readonly string _token = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public GostCryptoTests()
        {
            MakeContainer(_token, "station", "12345678", 365);
            MakeContainer(_token, "rcoi", "87654321", 365);
            MakeContainer(_token, "other", "11111111", 365);
            Environment.SetEnvironmentVariable("CSP_STANDIN_TOKEN_DIR", _token);
        }

        internal static void MakeContainer(string token, string name, string pin, int days)
        {
            var tool = Path.Combine(Path.GetDirectoryName(typeof(GostCryptoService).Assembly.Location), "csp-standin-mkcontainer");
            // The tool is looked up beside the crypto assembly. Its arguments are the token
            // folder, the container name, the PIN, the name again in quotes and the days of
            // validity.
            using (var process = Process.Start(new ProcessStartInfo(tool, $"{token} {name} {pin} \"{name}\" {days}") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.WaitForExit();
                // A non-zero exit fails the test at once instead of leaving a half-built token.
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>
        /// Single throws when no container, or more than one, carries the name.
        /// </summary>
        internal static ICspProvider Container(string name) => new CryptoHelper().GetContainerNames().Single(x => x.Container == name);

        private static GostCryptoService Open(string name, string pin)
        {
            var service = new GostCryptoService();
            // LoadContainer returns false for a wrong PIN, so a bad PIN stops the test here.
            Assert.True(service.LoadContainer(Container(name), pin));
            return service;
        }

        [Fact]
        public void MessageToTwoCertificatesDecryptsWithEachHolderAndNotWithAThird()
        {
            var data = Encoding.UTF8.GetBytes("ответы участников");
            byte[] message;
            using (var station = Open("station", "12345678"))
            using (var rcoi = Open("rcoi", "87654321"))
                message = station.EncryptMessage(data, new[] { station.GetCertificate(), rcoi.GetCertificate() });

            // Each holder is reopened in a fresh service, so decryption depends only on the
            // message and that holder's key.
            using (var station = Open("station", "12345678"))
                Assert.Equal(data, station.DecryptMessage(message));
            using (var rcoi = Open("rcoi", "87654321"))
                Assert.Equal(data, rcoi.DecryptMessage(message));
            // The third container is not a recipient, so the service must report that no receiver
            // was found.
            using (var other = Open("other", "11111111"))
                Assert.Throws<CryptoServiceRecieverNotFoundException>(() => other.DecryptMessage(message));
        }

        [Fact]
        public void SessionKeyExportedAndImportedRoundTrips()
        {
            // 5000 bytes cycling through 0 to 255, e.g. index 256 gives 0.
            var data = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            byte[] encrypted;
            ExportedKey key;
            using (var rcoi = Open("rcoi", "87654321"))
            using (var station = Open("station", "12345678"))
            {
                encrypted = rcoi.Encrypt(data, false);
                key = rcoi.ExportSessionKey(station.GetCertificate());
            }

            using (var station = Open("station", "12345678"))
            {
                station.ImportSessionKey(key);
                // SystemIdentity from the exported key tells Decrypt which imported session key to
                // use.
                Assert.Equal(data, station.Decrypt(encrypted, key.SystemIdentity));
            }
            using (var other = Open("other", "11111111"))
                Assert.ThrowsAny<Exception>(() => other.ImportSessionKey(key));
        }

        [Fact]
        public void LoadContainerWithAWrongPinFails()
        {
            using (var service = new GostCryptoService())
                Assert.False(service.LoadContainer(Container("station"), "00000000"));
        }

        [Fact]
        public void TokenCheckEndsInTheLicenceRefusalWithoutAskingThePin()
        {
            var messages = new StringBuilder();
            var check = new GostCheckTokenService(null);
            check.Info += text => messages.AppendLine(text);

            // The wrong PIN is deliberate: the check must end at the licence refusal before any
            // PIN error is logged.
            var state = check.Check(Container("station"), "00000000", (level, text) => messages.AppendLine(text));

            Assert.Equal(CheckTokenState.CspError, state);
            Assert.Contains("Срок действия лицензии криптопровайдера истек", messages.ToString());
            Assert.DoesNotContain("Ошибка ввода пароля", messages.ToString());
        }

        public void Dispose()
        {
            // Recursive delete removes every container the constructor made.
            Directory.Delete(_token, true);
        }
    }
}
