// Stand-in for the library that drives an external Internet Explorer window, which can't run here.
// MedicaidOhMain only declares a field of this type and calls none of its members.
namespace IeDriver
{
	public class IeDriver
	{
	}
}
