public enum ApiError
{
	None,
	// the request got no answer
	Timeout,
	ServerError
}
