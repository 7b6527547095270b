/*
 * Web API call that fetches the category tag master from its relative path. No state is saved or
 * restored, and nothing is ever left over to retry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

namespace jp.co.lanvivia.physics.craft.webapi
{

    public class QCraftWebApiGetCategoryTag : WebApi<QCraftWebApiGetCategoryTagRequest, QCraftWebApiGetCategoryTagResponse>
    {
        public
        QCraftWebApiGetCategoryTag()
            : base()
        {
        }

        public override IEnumerator
        Execute( Action<QCraftWebApiGetCategoryTagResponse> callback )
        {
            // Waits for the request coroutine to finish, then hands the response to the callback.
            // This method does not check the outcome itself.
            yield return StartCoroutine( this.ExecWebAPI() ) ;

            callback( response );
        }

        public override bool
        HasResidualTask()
        {
            return false ;
        }

        protected override bool
        LoadState()
        {
            return true ;
        }

        protected override void
        SaveState()
        {
        }

        protected override string
        GetWebApiUriWithRelative()
        {
            return "/master/categorytag" ;
        }
    }
}
