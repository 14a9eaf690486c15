// The L3 name of the MonoBehaviour with a task timeline (see L2_MonoBehaviour).
public class L3_MonoBehaviour : com.dornetro.unityLibraries.L2_MonoBehaviour {
}
