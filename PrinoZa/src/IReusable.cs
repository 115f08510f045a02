/*
 * Requires implementers to expose a Finished event with the standard EventHandler signature.
 */
using System;

namespace PrinoZa
{
    public interface IReusable
    {
        event EventHandler Finished;
    }
}
