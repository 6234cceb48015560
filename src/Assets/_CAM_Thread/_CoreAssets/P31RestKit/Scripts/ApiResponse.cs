/// <summary>
/// What an API call returned: the success flag, the error kind and the data as text.
/// </summary>
public class ApiResponse
{
	public bool success;
	public ApiError error;
	public string dataString;
}
