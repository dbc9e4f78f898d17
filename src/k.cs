using System;

// Static access to the viewer's services; each service registers itself here in its Awake.
public static class k
{
	public static kPerformance performance;
	public static kService service;
	public static kEvents events;
	public static kControl control;
	public static kCameraManager cameraManager;
	public static kMenuButtonBar menuButtonBar;
	public static kToolBar toolBar;
	public static kDownloadManager downloadManager;
}
