/*
 * Factory delegate that returns an IJsonWrapper.
 */
namespace WelbeTec.Json
{
    public delegate IJsonWrapper WrapperFactory();
}
