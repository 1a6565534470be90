/*
 * Fills a type's non-public static fields with delegates generated at runtime, each of which runs
 * a chosen constructor on an instance passed by reference. The static constructor captures the
 * handle of the executing assembly's first module only when the type from TypeHandleSource
 * resolves. Otherwise the handle stays default and every later token lookup throws, so tokens must
 * come from that module.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Ledger;

internal sealed class DelegateBinder
{
    private static readonly ModuleHandle moduleHandle;

    static DelegateBinder()
    {
        if (Type.GetTypeFromHandle(TypeHandleSource.GetHandle()) != null)
            moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
    }

    public DelegateBinder() { }

    public static void BindStaticDelegates(int typeToken, int methodToken, int declaringTypeToken)
    {
        Type[] types;
        Type type;
        ConstructorInfo constructorInfo;
        try
        {
            type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
            // With this value the constructor is resolved without a declaring-type context; any
            // other value supplies that type handle, which generic declaring types need.
            if (declaringTypeToken == 0x00FFFFFF)
            {
                constructorInfo = (ConstructorInfo)
                    MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken));
            }
            else
                constructorInfo = (ConstructorInfo)
                    MethodBase.GetMethodFromHandle(
                        moduleHandle.ResolveMethodHandle(methodToken),
                        moduleHandle.ResolveTypeHandle(declaringTypeToken)
                    );
        }
        catch (Exception ex)
        {
            throw;
        }

        foreach (
            FieldInfo field in type.GetFields(
                BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField
            )
        )
        {
            try
            {
                // Slot 0 is the by-ref receiver, so a two-parameter constructor gives length 3 and
                // the types [ref T, p1, p2].
                int length = constructorInfo.GetParameters().Length + 1;
                types = new Type[length];
                types[0] = constructorInfo.DeclaringType.MakeByRefType();
                for (int index = 1; index < length; ++index)
                    types[index] = constructorInfo.GetParameters()[index - 1].ParameterType;
                // The method is owned by the target type with visibility checks skipped, so it can
                // call non-public constructors.
                DynamicMethod dynamicMethod = new DynamicMethod(
                    string.Empty,
                    (Type)null,
                    types,
                    type,
                    true
                );
                ILGenerator iLgenerator = dynamicMethod.GetILGenerator();
                if (length > 0)
                    iLgenerator.Emit(OpCodes.Ldarg_0);
                if (length > 1)
                    iLgenerator.Emit(OpCodes.Ldarg_1);
                if (length > 2)
                    iLgenerator.Emit(OpCodes.Ldarg_2);
                if (length > 3)
                    iLgenerator.Emit(OpCodes.Ldarg_3);
                // Arguments from index 4 onward use Ldarg_S, whose byte operand limits the count
                // to 256.
                if (length > 4)
                {
                    for (int label = 4; label < length; ++label)
                        iLgenerator.Emit(OpCodes.Ldarg_S, (byte)label);
                }
                iLgenerator.Emit(OpCodes.Call, constructorInfo);
                iLgenerator.Emit(OpCodes.Ret);
                // The resolved type is both the owner of the fields and the delegate type, so it
                // must match (ref T, params) with a void return; a field whose delegate fails is
                // left unchanged and the loop moves on.
                Delegate @delegate = dynamicMethod.CreateDelegate(type);
                field.SetValue((object)null, (object)@delegate);
            }
            catch (Exception ex) { }
        }
    }
}
