/// <summary>
/// The model stats of a Vehicle2D; it keeps the vehicle it describes.
/// </summary>
public class Vehicle2DModelStats {
	private Vehicle2D vehicle;

	public Vehicle2DModelStats (Vehicle2D vehicle) {
		this.vehicle = vehicle;
	}
}
