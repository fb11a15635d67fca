using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using IRegistro60M = MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces.IRegistro60M;
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    /// <summary>
    /// Builder for the fiscal printer part of the file: set the sources with Init, switch records
    /// on with the Com methods, then call Build once per file.
    /// </summary>
    public class ArquivoSintegraBuilderECF
    {
        #region Prop
        /// <summary>
        /// propriedades para geracao do registro 60R
        /// </summary>
        public virtual IEnumerable<IRegistroR02> RegistrosR02 { private set; get; }
        public virtual IEnumerable<IRegistroR03> RegistrosR03 { private set; get; }
        /// <summary>
        /// propriedade para geracao do registro 60D e 60I
        /// </summary>
        public virtual IEnumerable<CupomFiscal> CuponsFiscais { private set; get; }
        #endregion
        #region Ctor
        /// <summary>
        /// Ctor exclusivo para definir as propriedades utilz pelo Builder
        /// </summary>
        /// <param name="registrosR02">registro R02 do ecf</param>
        /// <param name="registrosR03">registro R03 do ecf</param>
        /// <param name="cuponsFiscais">cupons fiscais do ecf</param>
        private ArquivoSintegraBuilderECF(IEnumerable<IRegistroR02> registrosR02, IEnumerable<IRegistroR03> registrosR03, IEnumerable<CupomFiscal> cuponsFiscais)
        {
            // The sequences are kept as given and enumerated again for every R02 in Build, so a
            // lazy query is re-run each time.
            RegistrosR02 = registrosR02;
            RegistrosR03 = registrosR03;
            CuponsFiscais = cuponsFiscais;
        }
        #endregion
        #region Api
        /// <summary>
        /// metodo static para inicializar a propiedades
        /// </summary>
        /// <param name="registrosR02">propriedades para gerar o registro 60R</param>
        /// <param name="registrosR03">propriedades para gerar o registro 60R</param>
        /// <param name="cuponsFiscais">propriedades para gerar o registro 60I e 60D</param>
        public static ArquivoSintegraBuilderECF Init(IEnumerable<IRegistroR02> registrosR02, IEnumerable<IRegistroR03> registrosR03, IEnumerable<CupomFiscal> cuponsFiscais)
        {
            return new ArquivoSintegraBuilderECF(registrosR02, registrosR03, cuponsFiscais);
        }

        /// <summary>
        /// propriedades de controle para gerar o registro
        /// </summary>
        private bool _gerarRegistro60R;
        /// <summary>
        /// metodo para definir controle para geracao do registro 60R, cada cupom fiscal tem a quantidade de registro refereten ao cada aliquota de icms
        /// </summary>
        public virtual ArquivoSintegraBuilderECF ComRegistro60R(bool gerarRegistro60R)
        {
            _gerarRegistro60R = gerarRegistro60R;
            return this;
        }
        /// <summary>
        /// propriedades de controle para gerar o registro
        /// </summary>
        private bool _gerarRegistro60D;
        /// <summary>
        /// metodo para definir controle para geracao do registro 60D, base no campo (Item).
        /// </summary>
        public virtual ArquivoSintegraBuilderECF ComRegistro60D(bool gerarRegistro60D)
        {
            _gerarRegistro60D = gerarRegistro60D;
            return this;
        }
        /// <summary>
        /// propriedades de controle para gerar o registro
        /// </summary>
        private bool _gerarRegistro60I;
        /// <summary>
        /// metodo para definir controle para geracao do registro 60I, base no campo (Item).
        /// </summary>
        public virtual ArquivoSintegraBuilderECF ComRegistro60I(bool gerarRegistro60I)
        {
            _gerarRegistro60I = gerarRegistro60I;
            return this;
        }

        /// <summary>
        /// metodo pai para gerencia a geracao do registro
        /// </summary>
        /// <param name="sintegra">instancia do arquivo a criar os registros</param>
        public virtual void Build(SintegraDefault sintegra)
        {
            // One pass per R02 record; each one yields exactly one 60M, whatever the flags are.
            foreach (var registroR02 in RegistrosR02)
            {
                // R03 records belong to this R02 only when both the manufacture number and the CRZ
                // match; matching on one alone would mix totals from other printers or other Z
                // reductions.
                var registroR03 =
                    RegistrosR03.Where(
                        x =>
                            x.NumeroDeFabricacao == registroR02.NumeroDeFabricacao &&
                            x.CRZ == registroR02.CRZ).ToListEmptyWhenNull();

                // Receipts are matched by printer and movement date, not by CRZ, so two R02
                // records with the same printer and date get the same receipts.
                var cuponsFiscaisNoDia = CuponsFiscais.Where(x => x.NumeroFabricacao == registroR02.NumeroDeFabricacao && x.DataMovimento == registroR02.DataDoMovimento).ToListEmptyWhenNull();

                // The 60M and its 60D and 60I children are built before 60R, so for each R02 the
                // 60R records are generated after that day's 60M.
                RegistroR02AndRegistroR03(registroR02, registroR03, cuponsFiscaisNoDia, sintegra);

                // When no receipts fall on the day, an empty list is passed rather than skipping
                // the call.
                if (_gerarRegistro60R)
                {
                    ArquivoSintegraRegistro60.GerarRegistro60R(cuponsFiscaisNoDia, sintegra);
                }
            }

        }

        /// <summary>
        /// metodo para gerar os registros 60M de cada reducao Z
        /// </summary>
        private void RegistroR02AndRegistroR03(IRegistroR02 registroR02, IEnumerable<IRegistroR03> registrosR03, IEnumerable<CupomFiscal> cuponsFiscais, SintegraDefault sintegra)
        {
            // The 60M is created first because 60D and 60I are generated against it.
            IRegistro60M r60M = ArquivoSintegraRegistro60.GerarRegistro60(registroR02, registrosR03, sintegra);
            // With both flags off, only the 60M is added.
            if (_gerarRegistro60D) { ArquivoSintegraRegistro60.GerarRegistro60D(r60M, cuponsFiscais, sintegra); }
            if (_gerarRegistro60I) { ArquivoSintegraRegistro60.GerarRegistro60I(r60M, cuponsFiscais, sintegra); }
            // The 60M is added to Registro10 only after its optional 60D and 60I have been
            // generated.
            sintegra.Registro10.AdicionarRegistro60M(r60M);
        }
        #endregion
    }
}
