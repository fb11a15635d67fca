namespace Otus.Modulo.Movimentacoes.Resources {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente,
    // ou reconstrua o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Otus.Modulo.Movimentacoes.Resources.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Cliente.
        /// </summary>
        internal static string CadastroTipoCliente {
            get {
                return ResourceManager.GetString("CadastroTipoCliente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Combustível (${0}) só é exclusivo para abastecimento.
        /// </summary>
        internal static string CadastroTipoCombustivelSoAPartirDeAbastecimento {
            get {
                return ResourceManager.GetString("CadastroTipoCombustivelSoAPartirDeAbastecimento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Convênio.
        /// </summary>
        internal static string CadastroTipoConvenio {
            get {
                return ResourceManager.GetString("CadastroTipoConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Fornecedor.
        /// </summary>
        internal static string CadastroTipoFornecedor {
            get {
                return ResourceManager.GetString("CadastroTipoFornecedor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Produto.
        /// </summary>
        internal static string CadastroTipoProduto {
            get {
                return ResourceManager.GetString("CadastroTipoProduto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Produto/Serviço.
        /// </summary>
        internal static string CadastroTipoProdutoServico {
            get {
                return ResourceManager.GetString("CadastroTipoProdutoServico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Serviço.
        /// </summary>
        internal static string CadastroTipoServico {
            get {
                return ResourceManager.GetString("CadastroTipoServico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Suframa.
        /// </summary>
        internal static string CadastroTipoSuframa {
            get {
                return ResourceManager.GetString("CadastroTipoSuframa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Técnico.
        /// </summary>
        internal static string CadastroTipoTecnico {
            get {
                return ResourceManager.GetString("CadastroTipoTecnico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Transportadora.
        /// </summary>
        internal static string CadastroTipoTransportadora {
            get {
                return ResourceManager.GetString("CadastroTipoTransportadora", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tipo de Vendedor.
        /// </summary>
        internal static string CadastroTipoVendedor {
            get {
                return ResourceManager.GetString("CadastroTipoVendedor", resourceCulture);
            }
        }
    }
}
