// Stand-in for namespaces that src imports but takes nothing from; each needs one type to exist.
namespace UnityEngine.SceneManagement { class _ { } }
namespace PARK { class _ { } }
namespace PailCSV { class _ { } }
namespace com.fox.sango { class _ { } }
namespace SecurityLib { class _ { } }
namespace FittingData { class _ { } }
namespace DorneRen { class _ { } }
namespace P31RestKit { class _ { } }
namespace net.p3.p31.rest { class _ { } }
namespace Color3_New { class _ { } }
namespace WelbeTec_GoogleIAB { class _ { } }
