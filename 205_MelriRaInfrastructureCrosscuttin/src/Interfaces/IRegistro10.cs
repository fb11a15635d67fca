/*
 * Declares the record that heads the tree of records. It holds identification of the taxpayer and
 * the covered period, typed codes for structure, nature and purpose, and every child record kind
 * reachable from it. For each repeating child kind it declares the same trio: a read-only
 * sequence, a Criar method returning an instance and an Adicionar method accepting one. Whether
 * Criar also stores what it returns is left to the implementing class.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    /// <summary>
    /// SintegraDefault keeps one of these in Registro10, and its REG codes 10 and 11 are left out
    /// of the 90 tally.
    /// </summary>
    public interface IRegistro10 : IRegistro
    {
        string Cgcmf { get; set; }
        string InscricaoEstadual { get; set; }
        string NomeDoContribuinte { get; set; }
        string Municipio { get; set; }
        string UnidadeDaFederacao { get; set; }
        string Fax { get; set; }
        /// <summary>
        /// DataInicial and DataFinal bound the period as DateTime values. The interface does not
        /// require that DataInicial come first.
        /// </summary>
        DateTime DataInicial { get; set; }
        DateTime DataFinal { get; set; }
        /// <summary>
        /// These three codes are typed as enums rather than strings, so only the values those types
        /// define can be assigned.
        /// </summary>
        IdentificacaoDaEstruturaDoArquivoMagneticoEntregue CodigoDaIdentificacaoDaEstruturaDoArquivoMagneticoEntregue { get; set; }
        DescricaoDoCodigoDaNaturezaDasOperacoes CodigoDaIdentificacaoDaNaturezaDasOperacoesInformadas { get; set; }
        Finalidade CodigoDaFinalidadeDoArquivoMagnetico { get; set; }

        /// <summary>
        /// Type 11 is a single settable record, not a sequence, and CriarRegistro11 returns
        /// nothing, so any new record reaches callers only through this property.
        /// </summary>
        IRegistro11 Registro11 { get; set; }
        void CriarRegistro11();

        IEnumerable<IRegistro50> Registro50 { get; }
        IRegistro50 CriarRegistro50();
        void AdicionarRegistro50(IRegistro50 registro50);

        IEnumerable<IRegistro51> Registro51 { get; }
        IRegistro51 CriarRegistro51();
        void AdicionarRegistro51(IRegistro51 registro51);

        IEnumerable<IRegistro53> Registro53 { get; }
        IRegistro53 CriarRegistro53();
        void AdicionarRegistro53(IRegistro53 registro53);

        IEnumerable<IRegistro54> Registro54 { get; }
        IRegistro54 CriarRegistro54();
        void AdicionarRegistro54(IRegistro54 registro54);

        IEnumerable<IRegistro55> Registro55 { get; }
        IRegistro55 CriarRegistro55();
        void AdicionarRegistro55(IRegistro55 registro55);

        IEnumerable<IRegistro56> Registro56 { get; }
        IRegistro56 CriarRegistro56();
        void AdicionarRegistro56(IRegistro56 registro56);

        IEnumerable<IRegistro57> Registro57 { get; }
        IRegistro57 CriarRegistro57();
        void AdicionarRegistro57(IRegistro57 registro57);

        /// <summary>
        /// Only the 60M and 60R kinds hang here. The 60A, 60D and 60I kinds are reached through
        /// each IRegistro60M.
        /// </summary>
        IEnumerable<IRegistro60M> Registro60M { get; }
        IRegistro60M CriarRegistro60M();
        void AdicionarRegistro60M(IRegistro60M registro60M);

        IEnumerable<IRegistro60R> Registro60R { get; }
        IRegistro60R CriarRegistro60R();
        void AdicionarRegistro60R(IRegistro60R registro60R);

        IEnumerable<IRegistro61> Registro61 { get; }
        IRegistro61 CriarRegistro61();
        void AdicionarRegistro61(IRegistro61 registro61);

        IEnumerable<IRegistro61R> Registro61R { get; }
        IRegistro61R CriarRegistro61R();
        void AdicionarRegistro61R(IRegistro61R registro61R);

        IEnumerable<IRegistro70> Registro70 { get; }
        IRegistro70 CriarRegistro70();
        void AdicionarRegistro70(IRegistro70 registro70);

        IEnumerable<IRegistro71> Registro71 { get; }
        IRegistro71 CriarRegistro71();
        void AdicionarRegistro71(IRegistro71 registro71);

        IEnumerable<IRegistro74> Registro74 { get; }
        IRegistro74 CriarRegistro74();
        void AdicionarRegistro74(IRegistro74 registro74);

        IEnumerable<IRegistro75> Registro75 { get; }
        IRegistro75 CriarRegistro75();
        void AdicionarRegistro75(IRegistro75 registro75);
        /// <summary>
        /// A plain string list kept beside the type 75 records, with its own add method and
        /// read-only view.
        /// </summary>
        void AdicionarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia);
        IEnumerable<string> ProdutoServicoEmpresaReferencias { get; }

        IEnumerable<IRegistro76> Registro76 { get; }
        IRegistro76 CriarRegistro76();
        void AdicionarRegistro76(IRegistro76 registro76);

        IEnumerable<IRegistro77> Registro77 { get; }
        IRegistro77 CriarRegistro77();
        void AdicionarRegistro77(IRegistro77 registro77);

        IEnumerable<IRegistro85> Registro85 { get; }
        IRegistro85 CriarRegistro85();
        void AdicionarRegistro85(IRegistro85 registro85);

        IEnumerable<IRegistro86> Registro86 { get; }
        IRegistro86 CriarRegistro86();
        void AdicionarRegistro86(IRegistro86 registro86);

        /// <summary>
        /// Type 88 EAN has no Criar or Adicionar pair. Its sequence is read-only, and this flag,
        /// settable from outside, is the only related member.
        /// </summary>
        bool EscriturarRegistro88Ean { get; set; }
        IEnumerable<IRegistro88Ean> Registro88Ean { get; }
    }
}
