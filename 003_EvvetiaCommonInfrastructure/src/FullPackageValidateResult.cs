/*
 * Flag bits for the outcome of a full-package check. Several failures can combine: 36 is HasError
 * with RegionCodeWrong. Ok (1) differs from None (0), so an unchecked result and a passed result
 * are told apart.
 */
using System;

namespace Evvetia.Common.Infrastructure
{
    [Flags]
    public enum FullPackageValidateResult
    {
        None = 0,
        Ok = 1,
        ExamDateWrong = 2,
        RegionCodeWrong = 4,
        StationCodeWrong = 8,
        SubjectCodeWrong = 16,
        HasError = 32,
        NoMatchReserveType = 64,
        WrongPackageType = 128,

        // Names the station's package checks (015) use, aliases of the results above.
        Success = Ok,
        Valid = Ok,
        Error = HasError,
        ErrorInvalidDate = ExamDateWrong,
        InvalidDate = ExamDateWrong,
        ErrorInvalidRegion = RegionCodeWrong,
        InvalidRegion = RegionCodeWrong,
        ErrorInvalidStation = StationCodeWrong,
        ErrorInvalidSubject = SubjectCodeWrong,
        SubjectCode = SubjectCodeWrong,
        ErrorInvalidPackageType = WrongPackageType,
        InvalidReservePackageUsing = NoMatchReserveType,
    }
}
