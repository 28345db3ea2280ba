using UnityEngine;
#if UNITY_ANDROID
#endif

public delegate string PathFromGUIDDelegate(string path);
