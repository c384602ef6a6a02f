// Namespaces of the data layer that files of this part name in their usings only.
namespace Evvetia.Voice.Datasource.Context { }
namespace Evvetia.Voice.Datasource.Enums { }
namespace Evvetia.Voice.Datasource.Service { }
namespace Evvetia.Voice.Datasource.Settings { }
namespace Evvetia.Voice.Datasource.Exam { }
namespace Evvetia.Voice.Datasource.Entities.Certs { }
