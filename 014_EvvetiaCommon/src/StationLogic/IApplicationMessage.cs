/*
 * Pairs notify methods with events for source-type, package and key changes, so that parts of a
 * station can signal one another.
 */
namespace Evvetia.Common.StationLogic
{
    using System;
 
    public interface IApplicationMessage
    {
        event Action<SourceType, string> ChangedSourceType;
        event Action ChangePackage;
        event Action ChangeKey;

        void OnSourceTypeChange(SourceType sourceType, string fileName);
        void OnChangePackage();
        void OnKeyChange();
    }
}
