/*
 * Compares a key's region and exam date with the current exam and returns a validation message for
 * each mismatch. A null key yields null, and a matching key yields an empty list.
 */
using Evvetia.Crypto.Infrastructure.KeyExchangeItems.KeyExchangeEntities;
using Evvetia.Voice.Client.Core.Core.Loggers;
using Evvetia.ValidationMessage;
using System.Collections.Generic;

namespace Evvetia.Voice.Client.Core.Services
{
    public class KeyValidatorService : IKeyValidatorService
    {
        public IEnumerable<EvvetiaValidatorMessage> Validate(KeyExchangeMetadata key)
        {
            var messages = new List<EvvetiaValidatorMessage>();

            if (key == null)
            {
                return null;
            }

            var exam = Events.GetAuditoriumInfo();
            var region = key.RegionCode;
            var examDate = key.ExamDate.Date;
            // The region check applies only when the current exam's wave code is below 90; at 90
            // or above any region passes.
            var emptyRegion = Events.GetAuditoriumInfo().WaveCode < 90;

            if (emptyRegion && exam.AuditoriumInfo.RegionCode != region)
            {
                messages.Add(EvvetiaValidatorMessage.GetByCode(104));
            }

            if (exam.ExamDateDate.Date != examDate)
            {
                messages.Add(EvvetiaValidatorMessage.GetByCode(103));
            }

            return messages;
        }

    }
}
