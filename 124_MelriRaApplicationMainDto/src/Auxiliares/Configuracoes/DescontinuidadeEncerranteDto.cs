/*
 * Holds the data for one replacement that breaks the continuity of an "encerrante" value: when it
 * happened, the reason and justification, who carried it out, the seals involved and the value
 * before and after. It is a plain BaseDto with no logic. Each string starts as empty and each
 * collection as an empty sequence, so a new instance can be read without null checks. The setters
 * accept whatever is assigned, including null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class DescontinuidadeEncerranteDto : BaseDto
    {
        /// <summary>
        /// Defaults to the local clock time at construction, not UTC, so an instance that is never
        /// assigned carries the moment it was created.
        /// </summary>
        public DateTime DataDaSubstituicao { get; set; } = DateTime.Now;

        /// <summary>
        /// Has no initializer, so it holds the enum's zero value until set.
        /// </summary>
        public MotivoDescontinuidade MotivoDescontinuidade { get; set; }

        private string _justificativa = string.Empty;

        public string Justificativa
        {
            get { return _justificativa; }
            set { _justificativa = value; }
        }

        private string _medidasAdotadas = string.Empty;

        public string MedidasAdotadas
        {
            get { return _medidasAdotadas; }
            set { _medidasAdotadas = value; }
        }

        private string _cnpjDaEmpresaQueEfetuouASubstituicao = string.Empty;

        public string CNPJDaEmpresaQueEfetuouASubstituicao
        {
            get { return _cnpjDaEmpresaQueEfetuouASubstituicao; }
            set { _cnpjDaEmpresaQueEfetuouASubstituicao = value; }
        }

        private string _cpfDoTecnicoQueEfetuouASubstituicao = string.Empty;

        public string CPFDoTecnicoQueEfetuouASubstituicao
        {
            get { return _cpfDoTecnicoQueEfetuouASubstituicao; }
            set { _cpfDoTecnicoQueEfetuouASubstituicao = value; }
        }

        private string _nomeInterventor = string.Empty;

        public string NomeInterventor
        {
            get { return _nomeInterventor; }
            set { _nomeInterventor = value; }
        }


        /// <summary>
        /// Enumerable.Empty returns a shared, cached empty sequence. The setter keeps any
        /// IEnumerable as given, so a lazy query assigned here runs again on each enumeration.
        /// </summary>
        private IEnumerable<LacreBombaDto> _numeroDosLacresRemovidos = Enumerable.Empty<LacreBombaDto>();

        public IEnumerable<LacreBombaDto> NumeroDosLacresRemovidos
        {
            get { return _numeroDosLacresRemovidos; }
            set { _numeroDosLacresRemovidos = value; }
        }

        /// <summary>
        /// This is a separate list from the removed seals. Nothing here links the two lists or
        /// checks that they have the same count.
        /// </summary>
        private IEnumerable<LacreBombaDto> _numeroDosLacresAplicados = Enumerable.Empty<LacreBombaDto>();
        public IEnumerable<LacreBombaDto> NumeroDosLacresAplicados
        {
            get { return _numeroDosLacresAplicados; }
            set { _numeroDosLacresAplicados = value; }
        }

        /// <summary>
        /// Both readings default to 0. Nothing checks that the value after the replacement relates
        /// to the value before it, so a reset, such as 152340.5 before and 0 after, is kept as
        /// given.
        /// </summary>
        public decimal ValorEncerranteAntesSubstituicao { get; set; }

        public decimal ValorEncerranteAposSubstituicao { get; set; }


        /// <summary>
        /// Empty until assigned. The type does not generate or validate this identifier.
        /// </summary>
        private string _idQuebraContinuidadeEncerrante = string.Empty;

        public string IdQuebraContinuidadeEncerrante
        {
            get { return _idQuebraContinuidadeEncerrante; }
            set { _idQuebraContinuidadeEncerrante = value; }
        }

        /// <summary>
        /// This is a third seal collection, separate from the removed and applied lists, with the
        /// same empty default.
        /// </summary>
        private IEnumerable<LacreBombaDto> _lacres = Enumerable.Empty<LacreBombaDto>();

        public IEnumerable<LacreBombaDto> Lacres
        {
            get { return _lacres; }
            set { _lacres = value; }
        }
    }
}
