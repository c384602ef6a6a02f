/*
 * Prism event type for EventAgregator, carrying a TokenOgeInfo payload.
 */
using Evvetia.Voice.Datasource.Data;
using Prism.Events;

namespace Evvetia.Voice.Client.Core.Core.EventsArg
{
    public class TokenOgeChangeEvent : PubSubEvent<TokenOgeInfo>
    {
    }
}
