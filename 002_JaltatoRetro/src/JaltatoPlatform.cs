/// <summary>
/// NotIdentified is the value for any platform other than the listed store.
/// </summary>
public enum JaltatoPlatform {
	// Apple store 
	OsxAppStore,
	
	NotIdentified
}
