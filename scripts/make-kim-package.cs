// Writes exam materials (KIM) for the station with the project's own writers, encrypted on the
// stand-in token (stubs/cryptoapi/make-test-token.sh): the sender is its container "rcoi", the
// receiver the GEK member's container "station". Run with Mono's C# shell from the program folder:
//   CSP_STANDIN_TOKEN_DIR=<token folder> csharp -r:Evvetia.Crypto.Gost.dll -r:Evvetia.Creator.dll \
//     -r:Evvetia.Entities.dll -r:Evvetia.Serializer.dll -r:Evvetia.Crypto.Infrastructure.dll \
//     -r:Evvetia.Crypto.Interfaces.dll <this file> -- <out folder> <region> <subject> <yyyy-MM-dd> \
//     <station (PPE) code> <auditorium> <KIM pdf> <registration number>...
// It writes into <out folder>: kim/<subject>_<variant>.kim (the KIM as on a CD or flash drive),
// key.dat (the access key to the KIM), <region>_<subject>_<date>.pem (a package) and
// <region>_<subject>_<date>.ipem (an internet package holding the package).
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Evvetia.Creator;
using Evvetia.Creator.FullPackages;
using Evvetia.Creator.Package;
using Evvetia.Creator.ReadWriteCryptoEvvetia;
using Evvetia.Crypto.Gost;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Crypto.Infrastructure.Extensions;
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.Entities.Entity;
using Evvetia.Entities.Packages;
using Evvetia.Serializer.Serializer.ToFuture;

var output = Args[0];
var region = int.Parse(Args[1]);
var subject = int.Parse(Args[2]);
var examDate = DateTime.ParseExact(Args[3], "yyyy-MM-dd", null);
var station = int.Parse(Args[4]);
var auditorium = int.Parse(Args[5]);
var pdf = File.ReadAllBytes(Args[6]);
var registrations = Args.Skip(7).Select((number, i) => new VoiceEvvetiaRegistration { Id = i + 1, RegistrationNumber = number, EvvetiaNumber = (1000000 + i + 1).ToString(), Variant = 1 }).ToArray();
var tokenFolder = Environment.GetEnvironmentVariable("CSP_STANDIN_TOKEN_DIR");

var serializer = new CryptoSerializerEge();
var cryptoEvvetiaCreator = new CryptoEvvetiaCreator(serializer);
var variant = "<Variant ExamDate=\"" + Args[3] + "\" VariantCode=\"1\" SubjectCode=\"" + subject + "\">" +
    "<Task Number=\"1\" Label=\"Задание 1\" Type=\"simple\"><Preparation Number=\"1\" Duration=\"5\" PDFPageNumber=\"1\">" +
    "<Answer Number=\"1\" Duration=\"10\" PDFPageNumber=\"2\" /></Preparation></Task></Variant>";
var plain = new MemoryStream();
new EvvetiaCreator(cryptoEvvetiaCreator, serializer).CreateEvvetia(pdf, System.Text.Encoding.UTF8.GetBytes(variant), registrations, subject, region, examDate, 1, plain);

byte[] kim;
Evvetia.Crypto.Interfaces.Entities.ExportedKey sessionKey;
using (var sender = new GostCryptoService())
{
    if (!sender.LoadContainer(new CryptoHelper().GetContainerNames().Single(x => x.Container == "rcoi"), "87654321"))
        throw new InvalidOperationException("The sender's container rcoi did not open");
    var encrypted = sender.Encrypt(plain.ToArray(), true);
    sessionKey = sender.ExportSessionKey(new X509Certificate2(Path.Combine(tokenFolder, "station", "certificate.cer")));
    kim = cryptoEvvetiaCreator.CreateCryptoEvvetia(new EvvetiaHeader { ValidationKey = EvvetiaValidationConst.Voice, Region = region, ExamDate = examDate, SubjectCode = subject }, encrypted);
}

var name = region.ToString("00") + "_" + subject.ToString("00") + "_" + examDate.ToString("yyyyMMdd");
var kimName = subject.ToString("00") + "_1.kim";
Directory.CreateDirectory(Path.Combine(output, "kim"));
File.WriteAllBytes(Path.Combine(output, "kim", kimName), kim);

var key = new[] { new KeyExchangeInnerDto { RegionCode = region, StationCode = station, ExamDate = examDate, SubjectCode = subject, CreateDate = DateTime.Now,
    AuditoryCode = auditorium, AuditoryPlanning = new[] { new AuditoryPlanning { SubjectCode = subject, AuditoryCode = auditorium, StationCode = station, ParticipantCount = registrations.Length } },
    PackageId = Guid.NewGuid(), IV = sessionKey.Vector, SenderPublicKey = sessionKey.PublicKey,
    Receivers = new List<KeyExchangeItem> { new KeyExchangeItem { SerialNumber = sessionKey.SerialNumber, SessionKey = sessionKey.SessionKey } } } }.ConvertToKeyExchange();
File.WriteAllBytes(Path.Combine(output, "key.dat"), serializer.Serialize(key));

var pem = Path.Combine(output, name + ".pem");
using (var creator = new PackageCreator(new FileStream(pem, FileMode.Create, FileAccess.ReadWrite), serializer))
    creator.CreatePackage(region, examDate, subject, station, "1", new[] { new PackageEvvetia(kimName, kim) }, PackageType.VoyageAnswerFull, key.KeyExchanges[0].PackageId);
using (var ipem = new FileStream(Path.Combine(output, name + ".ipem"), FileMode.Create))
    new FullPackageCreator(serializer).CreateFullPackage(ipem, new[] { Tuple.Create(pem, 1) });
Console.WriteLine("Written to " + output);
