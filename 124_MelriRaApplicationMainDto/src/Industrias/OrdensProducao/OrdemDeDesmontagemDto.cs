/*
 * Holds the data for one disassembly order as plain settable properties: the order's reference and
 * number, start and end times, the quantity to disassemble, the collaborators, the raw-material
 * items and the produced item. Every string, collection and item property starts non-null, as an
 * empty string, an empty sequence or a new item, so a fresh instance can be read without null
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    public class OrdemDeDesmontagemDto
    {
        private string _ordemProducaoReferencia = string.Empty;

        public string OrdemProducaoReferencia
        {
            get => _ordemProducaoReferencia;
            set => _ordemProducaoReferencia = value;
        }

        public long NumeroOrdemProducao { get; set; }

        /// <summary>
        /// Each default reads the local clock separately at construction, so an unset start and end
        /// are almost equal but may differ by a tick.
        /// </summary>
        public DateTime DataHoraInicio { get; set; } = DateTime.Now;
        public DateTime DataHoraFim { get; set; } = DateTime.Now;

        public decimal QuantidadeADesmontar { get; set; }

        private IEnumerable<ColaboradorEtapaOrdemProducaoDto> _colaboradores = Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();

        public IEnumerable<ColaboradorEtapaOrdemProducaoDto> Colaboradores 
        { 
            get => _colaboradores;
            set => _colaboradores = value;
        }

        private IEnumerable<ItemOrdemDesmontagemDto> _materiasPrimas = Enumerable.Empty<ItemOrdemDesmontagemDto>();

        public IEnumerable<ItemOrdemDesmontagemDto> MateriasPrimas
        {
            get => _materiasPrimas;
            set => _materiasPrimas = value;
        }

        private ItemOrdemDesmontagemDto _produtoProduzido = new ItemOrdemDesmontagemDto();

        public ItemOrdemDesmontagemDto ProdutoProduzido
        {
            get => _produtoProduzido;
            set => _produtoProduzido = value;
        }
    }
} 
