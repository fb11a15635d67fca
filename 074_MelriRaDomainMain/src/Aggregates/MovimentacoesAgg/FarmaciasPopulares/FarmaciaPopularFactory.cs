/*
 * Collects the fields of a FarmaciaPopular request through chained setters and then builds the
 * FarmaciaPopular in Criar. Each setter stores one value and returns the same factory. Criar wraps
 * the prescription data and the medicine list in a Solicitacao, and parses the company and user
 * references through HelperObjectId. It also passes the Versao and Id held by the
 * EntityVersaoFactory base. Values persist on the instance, so reusing one factory carries earlier
 * settings into the next Criar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares
{
    public class FarmaciaPopularFactory : EntityVersaoFactory<FarmaciaPopularFactory>
    {
        private string _codigo;
        private string _empresaReferencia;
        private string _empresaCnpj;
        private string _prescritorCrm;
        private string _prescritorUf;
        private string _pacienteCpf;
        private DateTime _dataPrescricao;
        private string _dnaEstacao;
        private string _usuarioReferencia;

        /// <summary>
        /// Holds the caller's sequence as given; calling AdicionarMedicamentos again replaces it
        /// rather than appending to it.
        /// </summary>
        private IEnumerable<Medicamento> _medicamentos;

        public virtual FarmaciaPopularFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual FarmaciaPopularFactory SetarEmpresaCnpj(string empresaCnpj)
        {
            _empresaCnpj = empresaCnpj;
            return this;
        }

        public virtual FarmaciaPopularFactory SetarCodigo(string codigo)
        {
            _codigo = codigo;
            return this;
        }

        public virtual FarmaciaPopularFactory SetarPrescritorCrm(string prescritorCrm)
        {
            _prescritorCrm = prescritorCrm;
            return this;
        }

        public virtual FarmaciaPopularFactory SetarPrescritorUf(string prescritorUf)
        {
            _prescritorUf = prescritorUf;
            return this;
        }

        public virtual FarmaciaPopularFactory SetarPacienteCpf(string pacienteCpf)
        {
            _pacienteCpf = pacienteCpf;
            return this;
        }

        public virtual FarmaciaPopularFactory SetarDataPrescricao(DateTime dataPrescricao)
        {
            _dataPrescricao = dataPrescricao;
            return this;
        }

        public virtual FarmaciaPopularFactory SetarDnaEstacao(string dnaEstacao)
        {
            _dnaEstacao = dnaEstacao;
            return this;
        }

        public virtual FarmaciaPopularFactory AdicionarMedicamentos(IEnumerable<Medicamento> medicamentos)
        {
            _medicamentos = medicamentos;
            return this;
        }

        public virtual FarmaciaPopularFactory SetarUsuarioReferencia(string usuarioReferencia)
        {
            _usuarioReferencia = usuarioReferencia;
            return this;
        }

        public virtual FarmaciaPopular Criar()
        {
            // AdicionarMedicamentos must be called first, because ToArray throws
            // ArgumentNullException while _medicamentos is still null. ToArray also enumerates the
            // sequence once here, so a lazy query runs at build time. A prescription date that was
            // never set stays DateTime.MinValue.
            return new FarmaciaPopular(new Solicitacao(_codigo, _empresaCnpj, _prescritorCrm, _prescritorUf, _pacienteCpf, _dataPrescricao, _dnaEstacao, _medicamentos.ToArray()), HelperObjectId.TryParseReferencia(_empresaReferencia), HelperObjectId.TryParseReferencia(_usuarioReferencia), Versao, Id);
        }
    }
}
