/*
 * The names of the guy's animation clips, played on the Animation of his Hero child.
 */
public class Animations
{
	public static readonly string run = "run";
	public static readonly string fall = "fall";
	public static readonly string wall = "wall";
	public static readonly string wallJump = "wallJump";
	public static readonly string stuff = "stuff";
	public static readonly string stuffJump = "stuffJump";
}
