/*
 * Fills a Registro10 from a company Pessoa and a reference date, then passes it to the file held
 * by ArquivoEfphBuilder. Callers start with Criar, set values with the Com methods, and call
 * CriarRegistro10 on the instance holding both values.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro10Builder
    {
        public virtual Pessoa Empresa { get; protected set; }
        public virtual DateTime DataReferencia { get; protected set; }

        private Registro10Builder()
        {
        }

        private Registro10Builder(Pessoa empresa)
        {
            Empresa = empresa;
        }

        public static Registro10Builder Criar()
        {
            return new Registro10Builder();
        }

        public virtual Registro10Builder ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return Build();
        }

        public virtual Registro10Builder ComDataReferencia(DateTime dataReferencia)
        {
            DataReferencia = dataReferencia;
            return Build();
        }

        /// <summary>
        /// Returns a new builder that carries only Empresa, so DataReferencia on the returned
        /// instance is default(DateTime) and the date must be set on the instance CriarRegistro10
        /// runs on.
        /// </summary>
        protected virtual Registro10Builder Build()
        {
            return new Registro10Builder(Empresa);
        }

        public virtual void CriarRegistro10()
        {
            // Empresa, Empresa.Carteira and its Ie are all dereferenced, so any of them being null
            // throws NullReferenceException.
            ArquivoEfphBuilder.GetInstance().Arquivo().ComRegistro10(
                Registro10.Criar()
                    .ComCnpj(HelperString.RemoveCaracteresAlfanumerico(Empresa.CpfCnpj))
                    .ComDataReferencia(DataReferencia)
                    .ComInscricaoEstadual(Empresa.Carteira.Ie.Numero));
        }
    }
}
