/*
 * AutoMapper profile whose constructor registers no maps, so adding it contributes no mappings.
 */
using AutoMapper;
using Evvetia.Voice.Client.Core.Crypto.Rsa;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Core.Mappings
{
    public class KeysDtoMappingProfile : Profile
    {
        public KeysDtoMappingProfile()
        {
        }
    }
}
