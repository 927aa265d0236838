using Core.Utils;

namespace TankWars.UI
{
	public class Screen : BaseBehaviour
	{
	}
}
