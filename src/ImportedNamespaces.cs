// Namespaces that the adapter's files import and no type they use needs, declared empty once.
namespace Siemens.Automation.TcGateway.Basic.TcAdapter.TcAdapter { }
namespace Teamcenter.Services.Strong.Core.Enumerations { }
namespace Teamcenter.Services.Strong.Core._2005_03.DataManagement { }
namespace Teamcenter.Services.Strong.Core._2006_03.LOV { }
namespace Teamcenter.Services.Strong.Core._2006_03.ReservationService { }
namespace Teamcenter.Services.Strong.Core._2007_09.SavedQuery { }
namespace Teamcenter.Services.Strong.Core._2009_10.SessionManagement { }
namespace Teamcenter.Services.Strong.Cad._2009_10.FileManagement { }
namespace Teamcenter.Soa.Internal.Client.Model { }
