/*
 * Builds encrypted voice-answer export packages. Items chosen for export are grouped by region,
 * station, subject, exam date and auditory, and each group becomes one DataPackage file on the
 * target drive. For each group the code looks up the subject, builds auditory metadata from the
 * audio files, and checks the region's certificate package against the token certificate. It then
 * zips and encrypts each station directory, plus a broken-copy directory if one is listed, into
 * package items. Finished packages are serialized to disk, collected by path and passed to
 * CreateBlanks, while ExportCompleted reports either the resulting blanks or an error message.
 */
namespace Evvetia.Voice.Client.Ege.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;

    using Evvetia.Common.Infrastructure.Enums;
    using Evvetia.Common.Infrastructure;
    using Evvetia.Common.CommonConstants;
    using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
    using Evvetia.Compress;
    using Evvetia.Compress.Items;
    using Evvetia.Compress.Sources;
    using Evvetia.Compress.Outputs;

    using Evvetia.Voice.Client.Core;
    using Evvetia.Voice.Datasource;
    using Evvetia.Voice.Datasource.Data;
    using Evvetia.Common.Exceptions;
    using Evvetia.Voice.Client.Core.Dto;

    using Data.Transfer.Enities;

    using Evvetia.Crypto.Interfaces;

    using Evvetia.Voice.Client.Core.Core.ExportEventArgs;
    using Evvetia.Voice.Client.Core.Services;
    using Evvetia.Voice.Client.Core.Services.Reports;
    using Evvetia.Voice.Client.Core.Core.VersionConfiguration;
    using Evvetia.Voice.Client.Core.Core.Loggers;
    using Evvetia.Serializer.Serializer;

    /// <summary>
    /// Voice variant of ExportService that overrides CreatePackages and both export events;
    /// configuration, datasource, logger, serializer and export-folder helpers come from the base
    /// class.
    /// </summary>
    public class EgeExportService : ExportService
    {
        /// <summary>
        /// Kept here as well as passed to the base because CreatePackages calls them directly: the
        /// certificate service supplies the region's recipient certificates, and the crypto service
        /// supplies the token certificate and the encryption.
        /// </summary>
        private readonly ICertificatePackageService _certificatePackageService;
        private readonly ICryptoService _cryptoService;

        /// <summary>
        /// Raised by CreatePackages on each of its exit paths: success, a failed certificate check,
        /// or a caught exception.
        /// </summary>
        public override event EventHandler<ExportCompletedEventArgs> ExportCompleted;
        /// <summary>
        /// Raised with empty arguments once per package file written, so subscribers can count
        /// finished groups.
        /// </summary>
        public override event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public EgeExportService(ICommonConstants commonConstants,
                                      ICertificatePackageService certificatePackageService,
                                      ICryptoService cryptoService,
                                      IReportService reportService,
                                      IVoiceDatasourceService datasource,
                                      IVersionConfiguration versionConfiguration,
                                      ILogger logger,
                                      IBSerializer serializer,
                                      IDataPackageSerialiser dataPackageSerialiser,
                                      IExportRecords exportRecords)
            : base(commonConstants, certificatePackageService, cryptoService, reportService, datasource, versionConfiguration, logger, serializer, dataPackageSerialiser, exportRecords)
        {
            _certificatePackageService = certificatePackageService;
            _cryptoService = cryptoService;
        }

        /// <summary>
        /// Builds the package path from its parts. For example, configuration "CFG", region 5, ppe
        /// 12, subject code 3 named "abcdef", auditory 7, 24 answers and position 1 give
        /// VOICE_CFG_05_0012_&lt;exam yyyyMMdd&gt;_03-ABC_0007_RC24_001_&lt;now
        /// yyyyMMdd_HHmmss&gt;.abnk. The subject name needs at least three characters, otherwise
        /// Substring throws ArgumentOutOfRangeException, which CreatePackages reports through its
        /// catch.
        /// </summary>
        private string GetPackageFileName(string dir, int region, int ppe, DateTime examdDae, Subject subject, int answersCount, int positionNumber, string configurationName, int auditoryCode)
        {
            return Path.Combine(dir, string.Format("VOICE_{0}_{1:00}_{2:0000}_{3:yyyyMMdd}_{4:00}-{5}_{6:0000}_RC{7:00}_{8:000}_{9:yyyyMMdd_HHmmss}.abnk", configurationName, region, ppe, examdDae, subject.SubjectCode, subject.SubjectName.Substring(0, 3).ToUpper(), auditoryCode, answersCount, positionNumber, DateTime.Now));
        }

        protected override void CreatePackages(CreatePackageParams createPackageParams)
        {
            // Any exception thrown while building any group is logged and reported as an error.
            // Package files already written for earlier groups stay on disk.
            try
            {
                List<string> blanks = new List<string>();

                var dataPackages = new Dictionary<string, DataPackage>();

                // The key includes AuditoryNumber, so each group is one region, station, subject,
                // date and auditory combination and produces exactly one package file.
                foreach (var group in createPackageParams.ForExport.GroupBy(i => new { i.Region, i.Ppe, i.Subject, i.ExamDate, i.AuditoryNumber }, i => i).ToList())
                {
                    // The subject's name and code go into the package header and the file name.
                    var subject = Datasource.Get<Subject>(s => s.SubjectCode == group.Key.Subject);
                    var exameDate = group.Key.ExamDate;

                    // Because the outer key already fixes AuditoryNumber, this inner grouping
                    // yields a single auditory package per outer group.
                    var auditoryPackages = group.GroupBy(i => i.AuditoryNumber).Select(g =>
                                                                                       {
                                                                                           KeyExchangeMetadata keyExchangeMetadata;
                                                                                           try
                                                                                           {
                                                                                               // Container metadata is read for each auditory. If
                                                                                               // reading throws, the metadata is treated as absent
                                                                                               // and ParticipantCount stays null instead of failing
                                                                                               // the export.
                                                                                               keyExchangeMetadata = AppConfigContainer.GetContainerMetadata();
                                                                                           }
                                                                                           catch
                                                                                           {
                                                                                               keyExchangeMetadata = null;
                                                                                           }

                                                                                           // The planning row must match the auditory, subject
                                                                                           // and station codes. No match also leaves
                                                                                           // ParticipantCount null.
                                                                                           AuditoryPlanning auditoryPlanning = keyExchangeMetadata?.AuditoiesInfo.FirstOrDefault(a => a.AuditoryCode == g.Key && a.SubjectCode == @group.Key.Subject && a.StationCode == group.Key.Ppe);
                                                                                           // WorksCount sums the items' own counts, while
                                                                                           // Answers keeps only audio files whose IsMissing is
                                                                                           // false, so the two numbers can differ. The computer
                                                                                           // number is zero-padded to three digits.
                                                                                           var auditoryPackage = new VoiceAuditoryPackage
                                                                                                                 {
                                                                                                                     AuditoryCode = g.Key,
                                                                                                                     ParticipantCount = auditoryPlanning?.ParticipantCount,
                                                                                                                     WorksCount = g.Sum(i => i.WorksCount),
                                                                                                                     Answers = g.SelectMany(i => i.Files.OfType<AuidoFile>(), (i, f) => f).Where(f => f.IsMissing is false).Select(f => new AnswerItem
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            FileName = f.Name,
                                                                                                                                                                                                                            ComputerNumber = $"{f.ComputerNumber:000}",
                                                                                                                                                                                                                            EvvetiaNumber = f.Evvetia,
                                                                                                                                                                                                                            Number = f.Order,
                                                                                                                                                                                                                            StartTime = f.StartTime,
                                                                                                                                                                                                                            Duration = f.Duration,
                                                                                                                                                                                                                            Size = f.Size,
                                                                                                                                                                                                                            IsMissing = f.IsMissing
                                                                                                                                                                                                                        })
                                                                                                                                                                       .ToList()
                                                                                                                 };
                                                                                           // Sorting by the padded string keeps numeric order
                                                                                           // for computer numbers 0 to 999, so "002" comes
                                                                                           // before "010". Ties fall back to the Evvetia number
                                                                                           // and then to the file's order.
                                                                                           auditoryPackage.Answers = auditoryPackage.Answers.OrderBy(a => a.ComputerNumber)
                                                                                                                                    .ThenBy(a => a.EvvetiaNumber)
                                                                                                                                    .ThenBy(a => a.Number)
                                                                                                                                    .ToList();
                                                                                           return auditoryPackage;
                                                                                       }).OfType<AuditoryPackageBase>().ToList();

                    // Package header. ExamDate is stored as dd.MM.yyyy text, while file and item
                    // names use yyyyMMdd.
                    var dp = new DataPackage
                             {
                                 File = TypeFile.Voice,
                                 CreateDate = DateTime.Now,
                                 SubjectName = subject.SubjectName,
                                 SubjectCode = subject.SubjectCode,
                                 ExamDate = $"{exameDate:dd.MM.yyyy}",
                                 RegionCode = group.Key.Region,
                                 StationCode = group.Key.Ppe,
                                 Auditorium = auditoryPackages
                             };

                    // The total works across auditories becomes the RC field of the file name.
                    // With the single auditory per group this equals that auditory's WorksCount.
                    int answerAmountByPackage = auditoryPackages.OfType<VoiceAuditoryPackage>().Sum(p => p.WorksCount);

                    // The base class derives the folder from the drive, region, station and exam
                    // date. The folder is created only just before the file is written.
                    string exportPath = GetExportFolderFullPath(createPackageParams.Drive, group.Key.Region, group.Key.Ppe, exameDate);
                    var outputPath = GetPackageFileName(exportPath, dp.RegionCode, dp.StationCode, exameDate, subject, answerAmountByPackage, createPackageParams.PositionNumber, VersionConfiguration.ConfigurationName, group.Key.AuditoryNumber);


                    // A region without a certificate package throws, and the catch turns that into
                    // an error report.
                    var cp = _certificatePackageService.GetCertPackage(dp.RegionCode);
                    if (cp is null)
                    {
                        throw new InvalidOperationException($"Не найден пакет сертификатов для региона {dp.RegionCode}");
                    }

                    // The token certificate's key algorithm is the reference: every recipient
                    // certificate must use the same algorithm. When this or the expiry check
                    // fails, ExportCompleted carries the exception's message, and the method
                    // returns without calling CreateBlanks. Packages written for earlier groups
                    // remain in place.
                    var tokenCert = _cryptoService.GetCertificate();

                    IEnumerable<X509Certificate2> incorrectCerts = cp.Certificates.Select(x => new X509Certificate2(x.Data))
                                                                                  .Where(x => x.GetKeyAlgorithm() != tokenCert.GetKeyAlgorithm());
                    if (incorrectCerts.Any())
                    {
                        CertificatePackageKeyAlgoritmException certificatePackageOrAlgoritmException = new CertificatePackageKeyAlgoritmException(incorrectCerts);
                        ExportCompleted?.Invoke(this, new ExportCompletedEventArgs
                                                      {
                                                          Message = certificatePackageOrAlgoritmException.Message,
                                                          HasError = true,
                                                          Blanks = null
                                                      });
                        return;
                    }

                        // A certificate whose NotAfter lies before the current local time counts
                        // as expired and stops the export the same way.
                        var expiredCertificates = cp.Certificates.Select(x => new X509Certificate2(x.Data)).Where(x => x.NotAfter < DateTime.Now);
                    if (expiredCertificates.Any())
                    {
                        CertificateExpiredException certificateExpiredException = new CertificateExpiredException(expiredCertificates);
                        ExportCompleted?.Invoke(this, new ExportCompletedEventArgs
                        {
                            Message = certificateExpiredException.Message,
                            HasError = true,
                            Blanks = null
                        });
                        return;
                    }

                    // Every item in the package is encrypted for this full list of recipient
                    // certificates.
                    var packageCertificates = (cp?.Certificates.Select(c => new X509Certificate2(c.Data)).ToList()) ?? new List<X509Certificate2>();

                    // Items are attached per package, starting from an empty list.
                    dp.DataPackageItem = new List<DataPackageItem>();
                    foreach (var station in group)
                    {
                        // Each station directory is zipped at maximum compression into memory,
                        // then encrypted.
                        CompressArgument compressCommand = new CompressArgument
                                                           {
                                                               CompressionLevel = CompressionType.Max,
                                                               InputSource = new DirectorySourceInput(station.FullFileName),
                                                               Output = new ByteOutput()
                                                           };
                        CompressFiles.ZipCompress(compressCommand);
                        var compressedBytes = (ByteOutput)compressCommand.Output;
                        var encryptedBytes = _cryptoService.EncryptMessage(compressedBytes.Result, packageCertificates, null);
                        // A null encryption result is logged and thrown, which aborts the whole
                        // export through the catch.
                        if (encryptedBytes is null)
                        {
                            Logger.Error("Не удалось выполнить шифрование пакета.", true);
                            throw new Exception("Не удалось выполнить шифрование пакета.");
                        }
                        // Item name example: region 5, subject 3, ppe 12, auditory 7, computer 2
                        // give 05-03-<yyyyMMdd>-0012-0007-002.
                        DataPackageItem dataPackageItem = new DataPackageItem
                                                          {
                                                              FileName = $"{station.Region:00}-{station.Subject:00}-{station.ExamDate:yyyyMMdd}-{station.Ppe:0000}-{station.AuditoryNumber:0000}-{station.ComputerNumber:000}",
                                                              Data = encryptedBytes,
                                                              IsZip = true,
                                                              WithEncryption = true
                                                          };
                        dp.DataPackageItem.Add(dataPackageItem);

                        // A station found in Brokens (compared with ==) gets a second item built
                        // from its broken directory.
                        var brokenStation = createPackageParams.Brokens.FirstOrDefault(i => i == station);
                        if (brokenStation != null)
                        {
                            // The same CompressArgument is reused, with only its input source
                            // replaced.
                            compressCommand.InputSource = new DirectorySourceInput(brokenStation.FullFileName);

                            CompressFiles.ZipCompress(compressCommand);
                            var compressedBytes2 = (ByteOutput)compressCommand.Output;
                            encryptedBytes = _cryptoService.EncryptMessage(compressedBytes2.Result, packageCertificates, null);

                            // The broken copy differs from the normal item by the "_broken" name
                            // suffix, IsBroken set to true and the subject's full text.
                            var packageItem = new VoicePackageItem
                                              {
                                                  FileName = $"{brokenStation.Region:00}-{brokenStation.Subject:00}-{brokenStation.ExamDate:yyyyMMdd}-{brokenStation.Ppe:0000}-{brokenStation.AuditoryNumber:0000}-{brokenStation.ComputerNumber:000}_broken",
                                                  Data = encryptedBytes,
                                                  IsBroken = true,
                                                  SubjectFullName = subject.ToString(),
                                                  IsZip = true,
                                                  WithEncryption = true
                                              };
                            dp.DataPackageItem.Add(packageItem);
                        }
                    }

                    // The folder must exist before the FileStream can create the file in it.
                    if (!Directory.Exists(exportPath))
                    {
                        Directory.CreateDirectory(exportPath);
                    }
                    // The whole package, including the encrypted items, is serialized to the file.
                    // The using block closes the stream before the package is recorded.
                    using (FileStream fs = new FileStream(outputPath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        DataPackageSerialiser.Serialize(dp, fs);
                    }
                    // The map from file path to package is what CreateBlanks works from.
                    dataPackages.Add(outputPath, dp);

                    ProgressChanged?.Invoke(this, new ProgressChangedEventArgs());
                }

                // Reached only after every group has been written. The blanks it returns become
                // the success result.
                blanks = CreateBlanks(dataPackages, createPackageParams.Drive);
              
                ExportCompleted?.Invoke(this, new ExportCompletedEventArgs
                                              {
                                                  Message = "Экспорт выполнен успешно!",
                                                  Blanks = blanks.ToArray()
                                              });
            }
            catch (Exception e)
            {
                // The error is logged first, then its message is sent to subscribers with HasError
                // set and no blanks.
                Logger.Error(e, true);
                ExportCompleted?.Invoke(this, new ExportCompletedEventArgs
                                              {
                                                  Message = e.Message,
                                                  HasError = true,
                                                  Blanks = null
                                              });
            }
        }
    }
}
