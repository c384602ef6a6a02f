/*
 * Each On method raises its matching event with the given arguments, or does nothing when no
 * handler is subscribed, so source-type, package and key changes reach listeners only through
 * these events.
 */
using System;

namespace Evvetia.Common.StationLogic
{
    public class ApplicationMessage : IApplicationMessage
    {
        public event Action<SourceType,string> ChangedSourceType;

        public event Action ChangePackage;

        public event Action ChangeKey;


        public void OnSourceTypeChange(SourceType sourceType, string fileName)
        {
            ChangedSourceType?.Invoke(sourceType,fileName);
        }

        public void OnChangePackage()
        {
            ChangePackage?.Invoke();
        }

        public void OnKeyChange()
        {
            ChangeKey?.Invoke();
        }
    }
}
