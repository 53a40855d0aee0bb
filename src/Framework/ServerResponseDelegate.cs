namespace Framework
{
    /// <summary>
    /// Called by ServerWebAccessManager when a request has ended (its response or its error
    /// delegate), with the server the request went to.
    /// </summary>
    public delegate void ServerResponseDelegate(SERVER_TYPE serverType);
}
