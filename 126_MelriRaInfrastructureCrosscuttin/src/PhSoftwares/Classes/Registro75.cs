/*
 * Defines the standard product or service item record, type 75, on top of the generic RegistroItem
 * base, and adds references to its complement records 75A, 76 and 77. The base constructor
 * receives all of the item fields, while this class keeps the three complement objects itself.
 * Build overrides the base version, so any call to Build, including those in ComRegistro75A,
 * ComRegistro76 and ComRegistro77, produces a new Registro75 carrying both the item fields and the
 * three complements. Complements that are never set stay null.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro de Produto/Serviço Padrão
    /// </summary>
    public class Registro75 : RegistroItem<Registro75>, IRegistro
    {
        /// <summary>
        /// Public, unlike the complement records' constructors, so an empty item can be created
        /// directly; all three complements start null.
        /// </summary>
        public Registro75()
        {

        }
        /// <summary>
        /// Passes the first twenty-one values to the base constructor in its order and keeps only
        /// the last three here. Build relies on this same order.
        /// </summary>
        public Registro75(string codigoproprio, string codigoanterior, string ncmex, string descricao,
           string descricaocomplementar,
           string siglaunidademedida, string descricaounidademedida, string siglaunidademedidaestoque,
            string descricaounidademedidaestoque, decimal fatorconversao, TipoProdutoServico tipoprodutoservico,
           string codigoanp, string codigobarras,
           int tipoitem, string codigogeneroitem, string codigoservicolc116, decimal aliquotainterna,
           string cstpiscofins, string tabelapiscofins, string itemtabelapiscofins,
           string codigoespecificadorsubstituicaotributaria, Registro75A registro75A, Registro76 registro76,
           Registro77 registro77) :
            base(codigoproprio, codigoanterior, ncmex, descricao, descricaocomplementar,
           siglaunidademedida, descricaounidademedida, siglaunidademedidaestoque, descricaounidademedidaestoque,
           fatorconversao, tipoprodutoservico, codigoanp, codigobarras, tipoitem, codigogeneroitem,
           codigoservicolc116, aliquotainterna, cstpiscofins, tabelapiscofins, itemtabelapiscofins,
           codigoespecificadorsubstituicaotributaria)
        
        {
            Registro75A = registro75A;
            Registro76 = registro76;
            Registro77 = registro77;
        }

        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “75”.
        /// </summary>
        public override string Tipo
        {
            get
            {
                return "75";
            }
        }

        /// <summary>
        /// Registro Complementar Obrigatório para informações fiscais do item, em tabela separada
        /// </summary>
        public Registro75A Registro75A { get; protected set; }

        /// <summary>
        /// Registro Complementar Opcional para informações fiscais do item, em tabela separada
        /// </summary>
        public Registro76 Registro76 { get; protected set; }

        /// <summary>
        /// Registro Complementar Opcional para informações fiscais do item, em tabela separada
        ///     Deve ser emitido apenas caso o item tenha sido cadastrado como COMPOSTO
        /// </summary>
        public Registro77 Registro77 { get; protected set; }

        /// <summary>
        /// Reads the item fields back from the base, using the _tipoProdutoServico field rather
        /// than a property for the product or service type, and adds the three complements. The
        /// copy therefore keeps everything set so far.
        /// </summary>
        protected override Registro75 Build()
        {
            return new Registro75(CodigoProprio,
                CodigoAnterior,
                NcmEx,
                Descricao,
                DescricaoComplementar,
                SiglaUnidadeMedida,
                DescricaoUnidadeMedida,
                SiglaUnidadeMedidaEstoque,
                DescricaoUnidadeMedidaEstoque,
                FatorConversao,
                _tipoProdutoServico,
                CodigoAnp,
                CodigoBarras,
                TipoItem,
                CodigoGeneroItem,
                CodigoServicoLc116,
                AliquotaInterna,
                CstPisCofins,
                TabelaPisCofins,
                ItemTabelaPisCofins,
                CodigoEspecificadorSubstituicaoTributaria,
                this.Registro75A,
                this.Registro76,
                this.Registro77);
        }

        /// <summary>
        /// Works like the two methods below: it stores the complement on this instance and returns
        /// a new copy. Registro75A is a class, so the item holds a reference to the same object it
        /// was given rather than a duplicate.
        /// </summary>
        public Registro75 ComRegistro75A(Registro75A registro75A)
        {
            this.Registro75A = registro75A;
            return Build();
        }

        public Registro75 ComRegistro76(Registro76 registro76)
        {
            this.Registro76 = registro76;
            return Build();
        }

        public Registro75 ComRegistro77(Registro77 registro77)
        {
            this.Registro77 = registro77;
            return Build();
        }
    }
}
