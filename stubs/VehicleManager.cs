// Stand-in for the vehicle-physics asset's VehicleManager: CurrentVehicle makes that vehicle number
// the driven one and turns the manager on. It drives nothing itself.
using UnityEngine;

namespace EVP
{
	public class VehicleManager : MonoBehaviour
	{
		public int drivenVehicle = -1;

		public void CurrentVehicle (int vehicle)
		{
			drivenVehicle = vehicle;
			enabled = true;
		}
	}
}
