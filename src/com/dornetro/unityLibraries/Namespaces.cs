// Namespaces that the game's files import and take nothing from: declared so that those using directives resolve.
namespace com.dornetro.unityLibraries.L0 { }
namespace com.dornetro.unityLibraries.L1 { }
namespace com.dornetro.unityLibraries.L3 { }
namespace com.dornetro.unityLibraries.Common { }
namespace com.dornetro.unityLibraries.SLTTV3 { }
namespace com.dornetro.unityLibraries.L2.Runnable { }
namespace com.dornetro.unityLibraries.L2.Ex { }
namespace com.dornetro.quadQuestDefense { }
namespace L3 { }
namespace Constant { }
namespace CustomViewControllers { }
namespace DefineOld { }
namespace SimpleUIDemo { }
