/*
 * Declares a customer's vehicle. It names the owner by both a numeric ID and a string reference,
 * and holds identification numbers, MOT and fuel figures, and due dates.
 */
namespace RalleLor.Vehicle
{
    public interface IVehicle
    {
        int CustomerID { get; set; }
        string CustomerRef { get; set; }
        string VehicleRef { get; set; }

        string CarMake { get; set; }
        string CarModel { get; set; }

        string RegNumber { get; set; }
        string VINnumber { get; set; }
        string EngineNumber { get; set; }
        string Mileage { get; set; }

        double MOTValue { get; set; }
        double Fuel { get; set; }
        /// <summary>
        /// The MOT, service and schedule dates are held as strings, not as DateTime values.
        /// </summary>
        string MOTdate { get; set; }
        string Servicedate { get; set; }
        string Scheduledate { get; set; }
        string Comment { get; set; }
    }
}
