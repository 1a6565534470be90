/*
 * Namespaces that files import and that hold no type the code uses yet.
 */
namespace BelteRia.Interfaces { }
namespace BelteRia.Data { }
namespace BelteRia.Bind.Silicon.Schema { }
namespace BelteRia.Model { }
namespace BelteRia.Parsing { }
namespace BelteRia.Bind.Hyper { }
namespace BelteRia.Bind.Silicon { }
namespace BelteRia.Online { }
namespace BelteRia.Appliance.Interfaces { }
namespace BelteRia.Analyse { }
namespace BelteRia.Analyse.Interfaces { }
namespace BelteRia.Bind.ProtoBuf { }
namespace BelteRia.Bind.ProtoBuf.Segment { }
namespace BelteRia.Data.Vector { }
namespace BelteRia.Distribution.Interfaces { }
