/*
 * Declares Bounding_Sphere as an empty class with no members.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
public partial class policy 
{
	public partial class Implementations 
	{
		public class Bounding_Sphere {
		}
	}
}
}
}
