/*
 * An empty class with no members or behaviour.
 */
namespace pelvabex.map
{	
	public class Map3D
	{
		
	}
}
