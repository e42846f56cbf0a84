/*
 * The tags that the scripts give their objects and search them by. Each is a distinct string.
 */
public class Tags
{
	/// <summary>
	/// Scenes gives this tag to the guy's object in every scene that has one, and Jumper finds him
	/// by it to hand him the launch.
	/// </summary>
	public static readonly string guy = "Guy";
	public static readonly string controler = "Controler";
	public static readonly string fade = "Fade";
	/// <summary>
	/// GuyHit finds the Fade under this tag for every scene change it makes.
	/// </summary>
	public static readonly string fadeOut = "FadeOut";
	public static readonly string gameMusic = "GameMusic";
	public static readonly string guiContinue = "GuiContinue";
	public static readonly string guiFailed = "GuiFailed";
	public static readonly string guiPause = "GuiPause";
	public static readonly string guiTimeAtack = "GuiTimeAtack";
	public static readonly string windowScrew = "WindowScrew";
	public static readonly string publicity = "Publicity";
	public static readonly string zoneGroup = "ZoneGroup";
	public static readonly string glueWall = "GlueWall";
	public static readonly string slideWall = "SlideWall";
	public static readonly string spiral = "Spiral";
	public static readonly string rotateBox = "RotateBox";
	public static readonly string jumper = "Jumper";
	public static readonly string track = "Track";
	/// <summary>
	/// Enemy sets it in Awake, and GuyHit reacts to a collision only when the other collider
	/// carries it.
	/// </summary>
	public static readonly string enemy = "Enemy";
	public static readonly string screw = "Screw";
	public static readonly string invisibleGround = "InvisibleGround";
	/// <summary>
	/// GuyHit sends ShotDie to the object found under this tag.
	/// </summary>
	public static readonly string shotDie = "ShotDie";
	/// <summary>
	/// GuyHit stops the object under this tag, and carries on without it when no object has it.
	/// </summary>
	public static readonly string waveMove = "WaveMove";
}
