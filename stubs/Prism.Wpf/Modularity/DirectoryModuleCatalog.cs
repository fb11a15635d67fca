// Stand-in for Prism 6's Prism.Modularity.DirectoryModuleCatalog (Prism.Wpf): the modules of the
// assemblies in a folder, read from their IModule classes and Module/ModuleDependency attributes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Prism.Modularity
{
    public class DirectoryModuleCatalog : ModuleCatalog
    {
        public string ModulePath { get; set; }

        protected override void InnerLoad()
        {
            if (string.IsNullOrEmpty(ModulePath))
            {
                throw new InvalidOperationException("ModulePath não informado.");
            }
            if (!Directory.Exists(ModulePath))
            {
                throw new InvalidOperationException($"Pasta de módulos {ModulePath} não encontrada.");
            }
            foreach (var arquivo in Directory.GetFiles(ModulePath, "*.dll"))
            {
                var assembly = Carregar(arquivo);
                if (assembly == null)
                {
                    continue;
                }
                foreach (var tipo in Tipos(assembly).Where(t => t.IsClass && !t.IsAbstract && typeof(IModule).IsAssignableFrom(t)))
                {
                    AddModule(Modulo(tipo));
                }
            }
        }

        private static ModuleInfo Modulo(Type tipo)
        {
            var atributo = tipo.GetCustomAttribute<ModuleAttribute>();
            var modulo = new ModuleInfo(atributo?.ModuleName ?? tipo.Name, tipo.AssemblyQualifiedName)
            {
                InitializationMode = atributo != null && atributo.OnDemand ? InitializationMode.OnDemand : InitializationMode.WhenAvailable
            };
            foreach (var dependencia in tipo.GetCustomAttributes<ModuleDependencyAttribute>())
            {
                modulo.DependsOn.Add(dependencia.ModuleName);
            }
            return modulo;
        }

        /// <summary>
        /// The assembly of the file: the one already loaded or beside the program when it has the same
        /// name (so its types stay one), else the file itself; null when the file is no .NET assembly.
        /// </summary>
        private static Assembly Carregar(string arquivo)
        {
            AssemblyName nome;
            try
            {
                nome = AssemblyName.GetAssemblyName(arquivo);
            }
            catch (BadImageFormatException)
            {
                return null;
            }
            var carregado = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == nome.Name);
            if (carregado != null)
            {
                return carregado;
            }
            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(arquivo))))
            {
                return Assembly.Load(nome);
            }
            return Assembly.LoadFrom(arquivo);
        }

        private static Type[] Tipos(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
