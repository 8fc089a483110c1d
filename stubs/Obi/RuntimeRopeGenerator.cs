// Obi's RuntimeRopeGenerator: plain stand-in for the sample that builds a rope at run time; state only.
namespace Obi
{
	public class RuntimeRopeGenerator
	{
	}
}
