/*
 * These are bit flags, so User | Computer combines to 3.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Model;

[Flags]
public enum ClientVariables
{
    User = 1,
    Computer = 2
}
