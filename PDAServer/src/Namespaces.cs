// Namespaces that the files of 012 name in `using` lines without using any type of them.
namespace TrackNet { }
namespace Enums { }
namespace ComInfo { }
namespace BusinessEntities { }
namespace Lanrarex.Ixvario.PDBServer.Communicator { }
namespace Lanrarex.Ixvario.PDBServer.Bizlogic.Controller.CONTROLLER { }
namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.XmlStructures { }
