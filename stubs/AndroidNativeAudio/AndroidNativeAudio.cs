// Stand-in for Android Native Audio: the sound pool calls, silent; load and play hand out increasing ids.
public static class AndroidNativeAudio
{
	static int lastId;
	public static void makePool(int maxStreams) { }
	public static void releasePool() { }
	public static int load(string audioFile) => ++lastId;
	public static void unload(int fileID) { }
	public static int play(int fileID) => ++lastId;
}
