/*
 * Holds a quantity, three descriptive strings and net and gross weights; the strings default to
 * empty and the numbers to 0.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(VolumeDtoNull))]
    public class VolumeDto 
    {


        public virtual Int32 Quantidade { get; set;}

        
        private String _especie = String.Empty;
        public virtual String Especie
        {
            get { return _especie; }
            set { _especie = value; }
        }


        private String _marca = String.Empty;
        public virtual String Marca
        {
            get { return _marca; }
            set { _marca = value; }
        }


        private String _numeracao = String.Empty;
        public virtual String Numeracao
        {
            get { return _numeracao; }
            set { _numeracao = value; }
        }

        /// <summary>
        /// Both weights are plain decimals with no unit, range or ordering check, so any pair of
        /// values, zero included, is kept as given.
        /// </summary>
        public virtual decimal PesoLiquido { get; set; }     
        
        public virtual decimal PesoBruto { get; set; }
    }
}
