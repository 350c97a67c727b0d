// Stand-in for EZ Camera Shake: CameraShaker.Instance records each shake.
namespace EZCameraShake
{
	public class CameraShaker
	{
		public static CameraShaker Instance = new CameraShaker();
		public float LastPower;
		public int ShakeCount;
		public void ShakeByPower(float power) { LastPower = power; ShakeCount++; }
	}
}
