// Ad service stand-in: no ads are served here, so there is never a banner to hide.
public static class AdViewer {
	public static void hideBanner() {
	}
}

public class AdManagerAndroid {
	public static AdManagerAndroid singleton = new AdManagerAndroid();

	public void hideBanner() {
	}
}
