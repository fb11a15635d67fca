/*
 * Carries an animal's data to a mobile client: name, owner, microchip, birth date, status flags,
 * and its weighings, vaccinations, consultations and prescriptions. Every string starts empty and
 * every collection starts as an empty sequence, so a newly built instance holds no null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Animais;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class AnimalMobileDto : EntityMobileDto
    {
        public string Nome { get; set; } = string.Empty;

        public string ProprietarioNome { get; set; } = string.Empty;

        public string ProprietarioDocumento { get; set; } = string.Empty;

        public string Microchip { get; set; } = string.Empty;

        public bool Vivo { get; set; } = true;

        /// <summary>
        /// Starts at DateTime.MinValue, the same value default(DateTime) would give.
        /// </summary>
        public DateTime DataNascimento { get; set; } = DateTime.MinValue;

        public string Especie { get; set; } = string.Empty;

        public string Raca { get; set; } = string.Empty;

        public string Sexo { get; set; } = string.Empty;

        public bool Castrado { get; set; } = true;

        /// <summary>
        /// An empty sequence of PesagemDtoNull fits the PesagemDto type through IEnumerable
        /// covariance; the three collections below start the same way.
        /// </summary>
        public IEnumerable<PesagemDto> Pesagens { get; set; } = Enumerable.Empty<PesagemDtoNull>();

        public IEnumerable<VacinacaoDto> Vacinacoes { get; set; } = Enumerable.Empty<VacinacaoDtoNull>();

        public IEnumerable<ConsultaDto> Consultas { get; set; } = Enumerable.Empty<ConsultaDtoNull>();

        public IEnumerable<ReceituarioDto> Receituarios { get; set; } = Enumerable.Empty<ReceituarioDtoNull>();
    }
}
