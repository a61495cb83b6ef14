/*
 * Three verification outcomes, keeping an unreachable check apart from an invalid one.
 */
namespace JalroLia.Services;

public enum VerifyStatus { Valid, Invalid, Unreachable }
