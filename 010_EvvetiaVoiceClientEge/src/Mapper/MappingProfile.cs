using AutoMapper;
using Evvetia.Crypto.Gost.Helpers;
using Evvetia.Crypto.Interfaces;
using Evvetia.Voice.Datasource.Data;

namespace Evvetia.Voice.Client.Ege.Mapper
{
    /// <summary>
    /// The maps the station asks IMapper for: the chosen key container, stored and loaded again
    /// </summary>
    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            CreateMap<ICspProvider, SelectedCspContainer>();
            CreateMap<SelectedCspContainer, ICspProvider>().As<CspProvider>();
            CreateMap<SelectedCspContainer, CspProvider>();
        }
    }
}
