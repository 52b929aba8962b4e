/// <summary>
/// Image format choice between JPG (zero) and PNG (one).
/// </summary>
public enum ImageType {
		JPG, PNG
}
