// Stand-in for MasterDevs.ChromeDevTools, which no registry here serves: the types that src/ names,
// none of whose members it calls.
namespace MasterDevs.ChromeDevTools
{
    public interface IChromeProcess { }

    public interface IChromeSession { }
}

namespace MasterDevs.ChromeDevTools.Protocol.Chrome.Network { }
