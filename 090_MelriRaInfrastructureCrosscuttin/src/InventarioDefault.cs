/*
 * VarrerObjeto walks an object's public properties by reflection and passes each IRegistro found
 * to Arquivar: a property holding an IRegistro is archived and then walked itself, while a
 * collection property has its IRegistro elements archived but not walked. Archive order follows
 * GetProperties, which .NET does not promise to match declaration order. Null properties are
 * skipped; value itself must be non-null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.Inventario
{
    public class InventarioDefault
        : ArquivoDefault
    {
        public override int Buffer => 1000 * 1000;

        public override void VarrerObjeto(object value)
        {
            var properties = value.GetType().GetProperties();

            foreach (var property in properties)
            {
                var elemento = property.GetValue(value, null);

                if (elemento is IRegistro)
                {
                    Arquivar((IRegistro) elemento);
                    VarrerObjeto(elemento);
                }

                if (elemento is IEnumerable)
                {
                    foreach (var obj in (IEnumerable) elemento)
                    {
                        var registro = obj as IRegistro;
                        if (registro != null)
                        {
                            Arquivar(registro);
                        }
                    }
                }
            }
        }
    }
}
