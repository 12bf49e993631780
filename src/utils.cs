using System.Text.RegularExpressions;

public static class utils {
	// die Nummer im Namen: "truck2" gibt 2
	public static int GetTruckNr(string name) {
		return int.Parse(Regex.Match(name, @"\d+").Value);
	}
}
